using UnityEngine;

/// <summary>
/// Pauses the run while a pause screen is open; resume goes back to the run, quit to level select.
/// </summary>
public class PauseControl
{
	EU_GAME_STATE m_euLastState;

	public PauseControl()
	{
		GameMgr oGameMgr = GameMgr.Instance;
		m_euLastState = oGameMgr.m_euGameState;
		oGameMgr.m_euGameState = EU_GAME_STATE.enum_game_state_pause;
		Time.timeScale = 0f;
	}

	public void DealResume(Transform trsPauseUI)
	{
		Time.timeScale = 1f;
		GameMgr.Instance.m_euGameState = m_euLastState;
		trsPauseUI.gameObject.SetActiveRecursively(false);
		UIMgr.Instance.m_euTopUI = EuUIType.enum_control_ui;
	}

	public void DealQuit()
	{
		Time.timeScale = 1f;
		StartSceneGameMgr.g_euShowUIType = EuUIType.enum_select_level;
		ShiftSceneMgr.g_euToSceneType = EuToSceneType.eu_start_scene;
		Application.LoadLevel(CommonData.SHIFT_SCENE_NAME);
	}
}
