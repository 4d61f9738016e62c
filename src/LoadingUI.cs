using UnityEngine;

/// <summary>
/// Loading screen: "Follow" runs from its start x to the mirrored x as the load progresses.
/// </summary>
public class LoadingUI : MonoBehaviour, ILoadingProgress {
	private static LoadingUI m_oInstance;

	Transform m_trsFollow;
	float m_fBeginX;

	public static LoadingUI Instance
	{
		get { return m_oInstance; }
	}

	void Awake()
	{
		m_oInstance = this;
		m_trsFollow = transform.FindChild("Follow");
		m_fBeginX = m_trsFollow.localPosition.x;
	}

	public void SetFollowPos(float factor)
	{
		Vector3 vtPos = m_trsFollow.localPosition;
		vtPos.x = Mathf.Lerp(m_fBeginX, -m_fBeginX, factor);
		m_trsFollow.localPosition = vtPos;
	}
}
