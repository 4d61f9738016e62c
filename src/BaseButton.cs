using UnityEngine;

/// <summary>
/// Hands the clicks and presses NGUI sends to its object on to the owning screen.
/// </summary>
public class BaseButton : MonoBehaviour {
	public int iSign;
	public UILogic m_oOwner;
	public bool m_bPress;

	void OnClick()
	{
		m_oOwner.OnBtnClick(this);
	}

	void OnPress(bool bPressed)
	{
		if (!m_bPress) {
			return;
		}
		if (bPressed) {
			m_oOwner.OnBtnTouch(this);
		} else {
			m_oOwner.OnBtnLeave(this);
		}
	}
}
