using UnityEngine;

/// <summary>
/// The game scene's sound cues. The engine stand-in has no audio device, so a cue is only logged.
/// </summary>
public class GameSceneAudio
{
	private static GameSceneAudio m_oInstance;

	public static GameSceneAudio Instance
	{
		get
		{
			if (null == m_oInstance) {
				m_oInstance = new GameSceneAudio();
			}
			return m_oInstance;
		}
	}

	public void PlayAudio(EuAudioType euAudio)
	{
		Debug.Log("Game audio: " + euAudio);
	}

	public void StopAudio(EuAudioType euAudio)
	{
		Debug.Log("Game audio stop: " + euAudio);
	}
}
