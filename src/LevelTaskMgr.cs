/*
 * Loads the level table from a Resources text asset when constructed and serves LevelTask rows by
 * their position in the file.
 */
using UnityEngine;

public class LevelTaskMgr
{
	private LevelTask[] m_arrLevelTask;
	
	public LevelTaskMgr()
	{
		TextAsset txtRes = Resources.Load("Data/leveldata") as TextAsset;
		if (txtRes == null)
		{
			Debug.Log("load leveldata failed");
			return;
		}
		string strText = txtRes.text;
		txtRes = null;
		
		m_arrLevelTask = new LevelTask[CommonData.MAX_LEVEL_ID];
		
		// Each line is one comma-separated row: id, scene_level pair, scene name, level name, then
		// three task-type/parameter pairs. The piece after the last newline is not parsed; with a
		// trailing newline that piece is empty.
		string[] strArr = strText.Split('\n');
		int iLen = strArr.Length - 1;
		for(int i = 0; i < iLen; i ++)
		{
			string[] strItem = strArr[i].Split(',');
			// The second column splits on '_', so 2_5 gives scene 2, level 5.
			string[] strBelonging = strItem[1].Split('_');
			int iScene, iLevel;
			iScene = ConvertType.ToInt(strBelonging[0]);
			iLevel = ConvertType.ToInt(strBelonging[1]);
			
			m_arrLevelTask[i] = new LevelTask(
				ConvertType.ToInt(strItem[0]), 	//id
				iScene, 						// the scene
				iLevel, 						// the level in the scene
				strItem[2], 					//sceneName
				strItem[3], 					// taskdescribe
				(EuTaskType)ConvertType.ToInt(strItem[4]), 	// euTask_1
				ConvertType.ToInt(strItem[5]), 	// param_1
				(EuTaskType)ConvertType.ToInt(strItem[6]), 	// euTask_2
				ConvertType.ToInt(strItem[7]), 	// param_2
				(EuTaskType)ConvertType.ToInt(strItem[8]), 	// euTask_3
				ConvertType.ToInt(strItem[9]));	// param_3
		}
	}
	
	/// <summary>
	/// Indexes by row order in the file, not by the id column; out-of-range indices give null.
	/// </summary>
	public LevelTask GetLevelTaskInfo(int levelIndex)
	{
		if(levelIndex < 0 || levelIndex >= m_arrLevelTask.Length)
		{
			return null;
		}
		return m_arrLevelTask[levelIndex];
	}
}
