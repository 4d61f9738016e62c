using UnityEngine;

/// <summary>
/// Tutorial overlay: a "Finger" pointing at a button and a "LabelRotate" hint.
/// </summary>
public class TutorialUI : MonoBehaviour {
	private static TutorialUI m_oInstance;

	GameObject m_objFinger;
	UILabel m_labelRotate;

	public static TutorialUI Instance
	{
		get { return m_oInstance; }
	}

	void Awake()
	{
		m_oInstance = this;
		m_objFinger = transform.FindChild("Finger").gameObject;
		m_labelRotate = transform.FindChild("LabelRotate").GetComponent<UILabel>();
		InactiveFinger();
		InactiveRotate();
	}

	/// <summary>
	/// vtLocalPos is a point in the space of the target's parent (the target's own localPosition
	/// puts the finger on it).
	/// </summary>
	public void ActiveFinger(Vector3 vtLocalPos, Transform trsTarget)
	{
		m_objFinger.SetActiveRecursively(true);
		m_objFinger.transform.position = trsTarget.parent.TransformPoint(vtLocalPos);
	}

	public void InactiveFinger()
	{
		m_objFinger.SetActiveRecursively(false);
	}

	public void ActiveToRotate(string strHint)
	{
		m_labelRotate.text = strHint;
		m_labelRotate.gameObject.SetActiveRecursively(true);
	}

	public void InactiveRotate()
	{
		m_labelRotate.gameObject.SetActiveRecursively(false);
	}
}
