using UnityEngine;

/// <summary>
/// The menus' sound cues. The engine stand-in has no audio device, so a cue is only logged.
/// </summary>
public class UISceneAudio
{
	private static UISceneAudio m_oInstance;

	public static UISceneAudio Instance
	{
		get
		{
			if (null == m_oInstance) {
				m_oInstance = new UISceneAudio();
			}
			return m_oInstance;
		}
	}

	public void PlayAudio(EuAudioType euAudio)
	{
		Debug.Log("UI audio: " + euAudio);
	}
}
