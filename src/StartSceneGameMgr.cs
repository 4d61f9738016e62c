using UnityEngine;

/// <summary>
/// The start scene's class: sets up the UI root and opens the screen g_euShowUIType names.
/// </summary>
public class StartSceneGameMgr : MonoBehaviour {

	/// <summary>
	/// Set before a scene loads the start scene again (a special level returns to level select).
	/// </summary>
	public static EuUIType g_euShowUIType = EuUIType.enum_first_ui;

	void Awake()
	{
		UIMgr oUIMgr = UIMgr.Instance;
		oUIMgr.InitUIParent();

		if (EuUIType.enum_select_level == g_euShowUIType) {
			oUIMgr.ActiveSelectLevelUI();
		} else {
			oUIMgr.ActiveFirstUI();
			// On a tutorial run the overlay comes with the title, so start can hide its finger at any time.
			if (!CGameDataMgr.Instance.IsFinishTutorial()) {
				oUIMgr.ActiveTutorialUI();
			}
		}

		UISceneAudio.Instance.PlayAudio(EuAudioType.eu_main_background);
	}
}
