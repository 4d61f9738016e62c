/*
 * Holds one level's identity and its three goals, each a task type with one integer parameter, and
 * turns a goal into either an NGUI color-tagged description or a pass/fail check. The pass/fail
 * checks read live state from the Player and CalculateTime singletons and from UIRolerMgr statics,
 * so they reflect the run in progress at the moment they are called. Descriptions and checks read
 * each parameter the same way for a given task type: a count, a score, a time in seconds, or a
 * 1-based role or ornament number.
 */
using UnityEngine;

public class LevelTask
{
	public int m_iLevelId;
	public int m_iSceneId;		// 1 para, 1 - 6
	public int m_iLevelNumInScene;	// 1 para, 0-9
	public string m_strSceneName;
	public string m_strLevelName;
	
	/// <summary>
	/// Goal slots one to three; each parameter is read according to the task type paired with it.
	/// </summary>
	public EuTaskType m_euTaskOne;
	public int m_iParamOne;	// 1 para
	
	public EuTaskType m_euTaskTwo;
	public int m_iParamTwo;	// 2 para
	
	public EuTaskType m_euTaskThree;
	public int m_iParamThree;	// 3 para
	
	public LevelTask(int levelId, int sceneId, int levelNumInScene, string sceneName, string levelName,
					 EuTaskType task_1, int param_1, 
					 EuTaskType task_2, int param_2, 
					 EuTaskType task_3, int param_3)
	{
		m_iLevelId = levelId;
		m_iSceneId = sceneId;
		m_iLevelNumInScene = levelNumInScene;
		
		m_strSceneName = sceneName;
		m_strLevelName = levelName;
		
		m_euTaskOne = task_1;
		m_iParamOne = param_1;
		
		m_euTaskTwo = task_2;
		m_iParamTwo = param_2;
		
		m_euTaskThree = task_3;
		m_iParamThree = param_3;
	}
	
	public string GetTaskDescribe_1()
	{
		return GetTaskDescribe(m_euTaskOne, m_iParamOne);
	}
	
	public string GetTaskDescribe_2()
	{
		return GetTaskDescribe(m_euTaskTwo, m_iParamTwo);
	}
	
	public string GetTaskDescribe_3()
	{
		return GetTaskDescribe(m_euTaskThree, m_iParamThree);
	}
	
	/// <summary>
	/// The index is 0-based (0 to 2), while the description methods are numbered 1 to 3; any other
	/// index counts as not complete.
	/// </summary>
	public bool IsCompleteTask(int taskIndex)
	{
		switch(taskIndex)
		{
		case 0:
			return IsCompleteTask(m_euTaskOne, m_iParamOne);
		case 1:
			return IsCompleteTask(m_euTaskTwo, m_iParamTwo);
		case 2:
			return IsCompleteTask(m_euTaskThree, m_iParamThree);
		default:
			return false;
		}
	}
	
	/// <summary>
	/// Count-style goals pass at or above param, the time goal passes at or below it, and task
	/// types not handled below leave the result false.
	/// </summary>
	private bool IsCompleteTask(EuTaskType euTaskType, int param)
	{
		bool bResult = false;
		
		Player instance = Player.GetInstance();
		
		switch (euTaskType)
		{
		case EuTaskType.eu_task_arrive_terminal:
			if(instance.m_bArriveTerminal)
			{
				bResult = true;
			}
			break;
		case EuTaskType.eu_task_finish_level_in_time:
			// Passes when the elapsed time from CalculateTime is at most param seconds, so param
			// 95 passes at 94.5 and fails at 95.5.
			CalculateTime calcTime = CalculateTime.GetInstance();
			float offsetTime = calcTime.GetSlideTime();
			if(offsetTime <= param)
			{
				bResult = true;
			}
			break;
		case EuTaskType.eu_task_use_acc:
			if(instance.m_iUseAccTimes >= param)
			{
				bResult = true;
			}
			break;
		case EuTaskType.eu_task_use_magnet:
			if(instance.m_iUseMagnetTimes >= param)
			{
				bResult = true;
			}
			break;
		case EuTaskType.eu_task_use_shield:
			if(instance.m_iUseShieldTimes >= param)
			{
				bResult = true;
			}
			break;
		case EuTaskType.eu_task_achieve_score:
			if(instance.GetScores() >= param)
			{
				bResult = true;
			}
			break;
		case EuTaskType.eu_task_acieve_combo:
			if(instance.MaxComboCount >= param)
			{
				bResult = true;
			}
			break;
		case EuTaskType.eu_task_use_roler:
			// param is 1-based and the selected index 0-based, so param 3 passes only when index 2
			// is selected; the ornament case below shifts the same way.
			if(UIRolerMgr.g_iSelectRolerIndex == (param - 1))
			{
				bResult = true;
			}
			break;
		case EuTaskType.eu_task_finish_level_with_ornament:
			if(UIRolerMgr.g_iSelectOrnamentIndex == (param - 1))
			{
				bResult = true;
			}
			break;
		case EuTaskType.eu_task_finish_coin_count:
			if(instance.CoinCount >= param)
			{
				bResult = true;
			}
			break;
		case EuTaskType.eu_task_block_obstacle:
			if(instance.m_iBlockObstacleCount >= param)
			{
				bResult = true;
			}
			break;
		case EuTaskType.eu_task_no_revive:
			// Passes only when the Player's revive flag is not set; param is ignored.
			if(!instance.m_bRevive)
			{
				bResult = true;
			}
			break;
		}
		
		return bResult;
	}
	
	/// <summary>
	/// Unhandled task types give an empty string; each text is wrapped in color tags, with the
	/// parameter shown in a second color.
	/// </summary>
	private string GetTaskDescribe(EuTaskType euTaskType, int param)
	{
		string strResult = string.Empty;
		
		switch (euTaskType)
		{
		case EuTaskType.eu_task_arrive_terminal:
			strResult = string.Format("[27CEF0]Arrive the swimming pool[-]");
			break;
		case EuTaskType.eu_task_finish_level_in_time:
			// param is seconds shown as two-digit minutes and seconds: 95 gives iMin 1 and iSec
			// 35, shown as 01:35.
			int iMin = param / 60;
			int iSec = param % 60;
			string strTime = string.Format("{0}{1}:{2}{3}", iMin / 10, iMin % 10, iSec / 10, iSec % 10);
			strResult = string.Format("[27CEF0]Finish level in [-][ff8000]{0}[-]", strTime);
			break;
		case EuTaskType.eu_task_use_acc:
			strResult = string.Format("[27CEF0]Use [-][ff8000]{0} speed up[-]", param);
			break;
		case EuTaskType.eu_task_use_magnet:
			strResult = string.Format("[27CEF0]Use [-][ff8000]{0} magnet[-]", param);
			break;
		case EuTaskType.eu_task_use_shield:
			strResult = string.Format("[27CEF0]Use [-][ff8000]{0} shield[-]", param);
			break;
		case EuTaskType.eu_task_achieve_score:
			strResult = string.Format("[27CEF0]Achieve [-][ff8000]{0} scores[-]", param);
			break;
		case EuTaskType.eu_task_acieve_combo:
			strResult = string.Format("[27CEF0]Achieve [-][ff8000]{0} combo[-]", param);
			break;
		case EuTaskType.eu_task_use_roler:
	        string[] strRolerName = {"Shawn", "Bobo", "Kini", "Goldman", "Rico", "Momo", "Freezer"};
			// param must be 1 to 7 to index the seven names; param 1 picks the first.
			strResult = string.Format("[27CEF0]Finish level by [-][ff8000]{0}[-]", strRolerName[param - 1]);
			break;
		case EuTaskType.eu_task_finish_level_with_ornament:
	        string[] strOrnamentName = {"Demon wings", "Shark Fin", "Frog-feets", "Gold bag", "Magic Cloak", "Plumed hat", "Afro-hair"};
			// Same 1-based lookup as the role names, so param must be 1 to 7.
			strResult = string.Format("[27CEF0]Finish level with [-][ff8000]{0}[-]", strOrnamentName[param - 1]);
			break;
		case EuTaskType.eu_task_finish_coin_count:
			strResult = string.Format("[27CEF0]Achieve [-][ff8000]{0} coins[-]", param);
			break;
		case EuTaskType.eu_task_block_obstacle:
			strResult = string.Format("[27CEF0]Smash [-][ff8000]{0} obstacles[-]", param);
			break;
		case EuTaskType.eu_task_no_revive:
			strResult = string.Format("[27CEF0]No Revive[-]");
			break;
		}
		
		return strResult;
	}
}
