using UnityEngine;

/// <summary>
/// Base of every screen: owns the screen's buttons and answers their clicks by sign.
/// </summary>
public class UILogic : MonoBehaviour {
	protected EuUIType m_euUIType;
	protected EuUIType m_euBackUI;
	protected CGameDataMgr m_oGameData;

	/// <summary>
	/// The screen that goes back on top when this one closes.
	/// </summary>
	public EuUIType BackUI
	{
		get { return m_euBackUI; }
		set { m_euBackUI = value; }
	}

	/// <summary>
	/// bPress: press and release also reach OnBtnTouch / OnBtnLeave (items in scroll views leave
	/// their presses to the drag).
	/// </summary>
	public void Init(GameObject go, int iSign, bool bPress)
	{
		BaseButton btn = go.AddComponent<BaseButton>();
		btn.iSign = iSign;
		btn.m_oOwner = this;
		btn.m_bPress = bPress;
	}

	public virtual void OnBtnClick(BaseButton obj) { }
	public virtual void OnBtnTouch(BaseButton obj) { }
	public virtual void OnBtnLeave(BaseButton obj) { }
	public virtual void OnBtnPress(BaseButton obj) { }

	/// <summary>
	/// The back key counts only for the screen on top.
	/// </summary>
	protected bool InputAndroidEscape()
	{
		return Input.GetKeyDown(KeyCode.Escape) && UIMgr.Instance.m_euTopUI == m_euUIType;
	}

	protected void InactiveUI(GameObject go)
	{
		go.SetActiveRecursively(false);
	}

	/// <summary>
	/// Closes this screen and hands the top to BackUI.
	/// </summary>
	protected void CloseToBackUI()
	{
		InactiveUI(gameObject);
		UIMgr.Instance.m_euTopUI = BackUI;
	}

	public void PlayAudio(EuAudioType euAudio)
	{
		UISceneAudio.Instance.PlayAudio(euAudio);
	}
}
