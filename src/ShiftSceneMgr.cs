/*
 * Runs the loading screen between scenes. Awake sets the screen orientation from the static VR
 * flag and prepares the loading UI. It then picks the target scene from the static g_euToSceneType
 * and starts an async load. Update feeds that load's progress to the loading UI each frame, so
 * both statics must be set before this scene loads.
 */
using UnityEngine;
using System.Collections;

public class ShiftSceneMgr : MonoBehaviour {

	public static EuToSceneType g_euToSceneType = EuToSceneType.eu_start_scene;

	//加载进度
	private AsyncOperation asyn;
	private string m_strLoadSceneName;
	private ILoadingProgress m_oLoadingUI;

	public static bool g_bVRMode = false;

	void Awake() {

		if (g_bVRMode)
			LandscapeLeft();
		else
			Portrait ();
		
		UIMgr.Instance.InitUIParent ();
		UIMgr.Instance.ActiveLoadingUI ();

		switch (g_euToSceneType) {
		case EuToSceneType.eu_start_scene:
			m_strLoadSceneName = CommonData.START_SCENE_NAME;
			break;
		case EuToSceneType.eu_game_scene:

			// Only a game-scene load re-enables free revive, and only when the reward manager
			// exists.
			if (VideoAdRewardMgr.Instance != null)
				VideoAdRewardMgr.Instance.EnableFreeRevive ();

			m_strLoadSceneName = CommonData.GAME_SCENE_NAME;
			break;

		case EuToSceneType.eu_vr_scene:
			m_strLoadSceneName = CommonData.VR_GAME_SCENE_NAME;
			break;

		default:
			m_strLoadSceneName = CommonData.GAME_SCENE_NAME;
			break;
		}

		if (g_bVRMode)
			m_oLoadingUI = LandLeftLoadingUI.Instance;
		else 
		m_oLoadingUI = LoadingUI.Instance;

		StartCoroutine(BeginLoading());

		if (m_oLoadingUI == null)
			Debug.Log ("is null");


	}

	void Update() {
		
		// progress runs from 0 to 1.
		if (asyn != null) {
			//場景加載百分比
			m_oLoadingUI.SetFollowPos (asyn.progress);
		}
	}

	IEnumerator BeginLoading() {
		// StartCoroutine runs this up to the yield inside Awake, so asyn is set before the first
		// Update.
		asyn = Application.LoadLevelAsync (m_strLoadSceneName);
		yield return asyn;
	}


	public static void Portrait() {

		// The orientation is assigned only when it differs from the current one.
		if (Screen.orientation != ScreenOrientation.Portrait)
			Screen.orientation = ScreenOrientation.Portrait;
	}

	public static void LandscapeLeft() {

		if (Screen.orientation != ScreenOrientation.LandscapeLeft)
			Screen.orientation = ScreenOrientation.LandscapeLeft;
	}
}
