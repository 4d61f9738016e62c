using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Opens and closes the screens under the scene's UI root and knows which one is on top. It lives
/// across scenes; each scene calls InitUIParent first.
/// </summary>
public class UIMgr
{
	private static UIMgr m_oInstance;
	public EuUIType m_euTopUI = EuUIType.enum_first_ui;
	private Transform m_trsUIRoot;
	private Dictionary<EuUIType, GameObject> m_dictUI = new Dictionary<EuUIType, GameObject>();

	public static UIMgr Instance
	{
		get
		{
			if (null == m_oInstance) {
				m_oInstance = new UIMgr();
			}
			return m_oInstance;
		}
	}

	public void InitUIParent()
	{
		GameObject objRoot = GameObject.Find("UI Root");
		if (null == objRoot) {
			objRoot = new GameObject("UI Root");
		}
		m_trsUIRoot = objRoot.transform;
	}

	public void SetToChildObject(Transform trsChild)
	{
		SetToChildObject(trsChild, m_trsUIRoot);
	}

	/// <summary>
	/// Parents the child and keeps the layout it had as a prefab.
	/// </summary>
	public static void SetToChildObject(Transform trsChild, Transform trsParent)
	{
		Vector3 vtPos = trsChild.localPosition;
		Quaternion qRot = trsChild.localRotation;
		Vector3 vtScale = trsChild.localScale;
		trsChild.parent = trsParent;
		trsChild.localPosition = vtPos;
		trsChild.localRotation = qRot;
		trsChild.localScale = vtScale;
	}

	/// <summary>
	/// Loads the screen "UI/strName" fresh and puts it on top. A closed screen is only hidden, as
	/// its owner may still be running; it goes when the screen opens again.
	/// </summary>
	void ActiveUI(EuUIType euType, string strName)
	{
		GameObject obj;
		if (m_dictUI.TryGetValue(euType, out obj) && null != obj) {
			Object.Destroy(obj);
		}
		obj = Object.Instantiate(Resources.Load("UI/" + strName, typeof(GameObject))) as GameObject;
		SetToChildObject(obj.transform);
		m_dictUI[euType] = obj;
		m_euTopUI = euType;
	}

	void InactiveUI(EuUIType euType)
	{
		GameObject obj;
		if (m_dictUI.TryGetValue(euType, out obj) && null != obj) {
			obj.SetActiveRecursively(false);
		}
	}

	public void ActiveFirstUI()
	{
		ActiveUI(EuUIType.enum_first_ui, "FirstUI");
	}

	public void InactiveFirstUI()
	{
		InactiveUI(EuUIType.enum_first_ui);
	}

	public void ActiveSelectLevelUI()
	{
		ActiveUI(EuUIType.enum_select_level, "SelectLevelUI");
	}

	public void ActiveSettingUI()
	{
		ActiveUI(EuUIType.enum_setting_ui, "SettingUI");
	}

	public void ActiveCreditsUI()
	{
		ActiveUI(EuUIType.enum_credits_ui, "CreditsUI");
	}

	public void InactiveCreditsUI()
	{
		InactiveUI(EuUIType.enum_credits_ui);
	}

	public void ActiveRateUI()
	{
		ActiveUI(EuUIType.enum_rate_ui, "RateUI");
	}

	public void InactiveRateUI()
	{
		InactiveUI(EuUIType.enum_rate_ui);
	}

	/// <summary>
	/// The end of a run: a special level shows its reward, any other level the end screen.
	/// </summary>
	public void ActiveEndUI()
	{
		if (GameMgr.g_euLevelType == EuLevelType.eu_special_level_coin || GameMgr.g_euLevelType == EuLevelType.eu_special_level_gems) {
			ActiveSpecialLevelUI(false);
		} else {
			ActiveUI(EuUIType.enum_end_ui, "EndUI");
		}
	}

	/// <summary>
	/// bPause: opened by the pause button during a special level, else as its result.
	/// </summary>
	public void ActiveSpecialLevelUI(bool bPause)
	{
		SpecialLevelUI.m_bShowPauseBtn = bPause;
		ActiveUI(EuUIType.enum_special_level_ui, "SpecialLevelUI");
	}

	/// <summary>
	/// The tutorial overlay is created once a scene and never takes the top.
	/// </summary>
	public void ActiveTutorialUI()
	{
		if (null == TutorialUI.Instance) {
			GameObject obj = Object.Instantiate(Resources.Load("UI/TutorialUI", typeof(GameObject))) as GameObject;
			SetToChildObject(obj.transform);
		}
	}

	public void ActiveExitUI()
	{
		ActiveUI(EuUIType.enum_exit_ui, "ExitUI");
	}

	public void ActiveVRNoSupportHintUI()
	{
		ActiveUI(EuUIType.enum_vr_no_support_hint_ui, "VRNoSupportHintUI");
	}

	public void ActiveLoadingUI()
	{
		ActiveUI(EuUIType.enum_loading_ui, ShiftSceneMgr.g_bVRMode ? "LandLeftLoadingUI" : "LoadingUI");
	}

	/// <summary>
	/// index0 counts the 40 levels from 0, ten a scene.
	/// </summary>
	public void SetSelectLevelData(int index0)
	{
		SelectUI.m_iSelectSceneIndex = index0 / 10;
		SelectUI.m_iSelectLevelIndex = index0 % 10;
		SelectLevelUI.g_SelectLevelId = index0 + 1;
	}
}
