using UnityEngine;

/// <summary>
/// The boy on the title screen: falls in, then waves. Not created on small phones.
/// </summary>
public class FirstUIBoyPanel : MonoBehaviour {
	private static FirstUIBoyPanel m_oInstance;

	public static FirstUIBoyPanel Instance
	{
		get { return m_oInstance; }
	}

	void Awake()
	{
		m_oInstance = this;
	}

	public void PlayFallAnim()
	{
		animation.Play("fall");
	}

	public void BeginWaveAnim()
	{
		animation.CrossFade("wave");
	}
}
