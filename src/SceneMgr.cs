/*
 * Holds the active scene theme (city, forest, desert or glacier) and passes element generation,
 * element recovery, obstacle difficulty and lighting calls on to it. The level-mode constructor
 * builds a single scene and loads its level data from a file path made from the type and level
 * ids. The enum constructor instead sets up a four-slot cache, filled lazily, that ChangeScene
 * switches between. In endless mode each generated element's pipe index is mapped to a cached
 * scene, so RecoverSceneElement can reach it later.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[ExecuteInEditMode]
public class SceneMgr {
	
	private Scene m_oScene;

	private Dictionary<int, Scene> m_dictEndlessScene;
	private Scene[] m_arrScene;

	/// <param name="arrCaveData">完成纪念 成就才会使用到</param>
	public SceneMgr(int sceneTypeId, int sceneLevelId, int[] arrCaveData) {
		this.Init (sceneTypeId, sceneLevelId, arrCaveData);
	}

	public SceneMgr(EuSceneType sceneType) {
		this.m_arrScene = new Scene[4];
		this.m_dictEndlessScene = new Dictionary<int, Scene> ();
		// Subtracting one turns the enum value into an array index, so a type whose value is 2
		// selects index 1, the forest scene.
		ChangeScene ((int)sceneType - 1);
	}

	/// <summary>
	/// Indexes 0 to 2 give city, forest and desert; any other index gives a glacier scene.
	/// </summary>
	private Scene CreateScene(int index) {
		switch (index) {
		case 0:
			return new CityScene();
		case 1:
			return new ForestScene ();
		case 2:
			return new DesertScene ();
		default:
			return new GlacierScene();
		}
	}

	/// <summary>
	/// 切换场景
	/// </summary>
	/// <param name="sceneIndex"></param>
	public void ChangeScene(int sceneIndex) {

		// Scenes are created once and then reused, so any state a scene holds survives later
		// switches away and back. The index must be 0 to 3 or the array access throws.
		if (this.m_arrScene [sceneIndex] == null) {
			this.m_arrScene [sceneIndex] = this.CreateScene (sceneIndex);
		}

		this.m_oScene = m_arrScene [sceneIndex];

		// The city scene shifts its building set every time it becomes active, including repeat
		// activations.
		CityScene city = m_oScene as CityScene;
		if (city != null)
			city.ShiftBuildingSet ();

		switch (sceneIndex) {
		case 0:
			GameMgr.Instance.PlayAudio (EuAudioType.eu_city_background);
			break;
		case 1:
			GameMgr.Instance.PlayAudio (EuAudioType.eu_forest_background);
			break;
		case 2:
			GameMgr.Instance.PlayAudio (EuAudioType.eu_egypt_background);
			break;
		case 3:
			GameMgr.Instance.PlayAudio (EuAudioType.eu_glacier_background);
			break;
		}
	}
	
	/// <summary>
	/// 无尽模式重置障碍物难度
	/// </summary>
	/// <param name="pipeList"></param>
	/// <param name="step"></param>
	public void ResetEndlessObstacleHard(int[] pipeList, int step) {
		// Goes to whichever scene is current at call time.
		m_oScene.ResetEndlessObstacleHard (pipeList, step);
	}

	/// <summary>
	/// Type ids 1 to 3 pick a specific scene and any other id falls back to glacier. Type 2, level
	/// 5 reads "Data/SceneData/2_5".
	/// </summary>
	private void Init(int sceneTypeId, int sceneLevelId, int[] arrCaveData) {
		switch (sceneTypeId) {
		case 1:
			this.m_oScene = new CityScene(sceneTypeId, sceneLevelId, arrCaveData);
			break;
		case 2:
			this.m_oScene = new ForestScene(sceneTypeId, sceneLevelId, arrCaveData);
			break;
		case 3:
			this.m_oScene = new DesertScene(sceneTypeId, sceneLevelId, arrCaveData);
			break;
		default:
			this.m_oScene = new GlacierScene(sceneTypeId, sceneLevelId, arrCaveData);
			break;
		}
		
		//关卡文件
		string sceneFile = String.Format("Data/SceneData/{0}_{1}", sceneTypeId, sceneLevelId);
		this.m_oScene.LoadFileData(sceneFile);
	}

	/// <summary>
	/// 生成风景元素
	/// </summary>
	/// <param name="pipeIndex"></param>
	/// <param name="pipeId"></param>
	/// <param name="cpData"></param>
	public void GenerateSceneElement(int pipeIndex, int pipeId, ComponentData cpData) {

		//为了防止主界面让无尽模式生成的风景元素被干掉
		if (GameMgr.g_euLevelType == EuLevelType.eu_endless_level) {

			// The slot comes from the global scene type rather than from m_oScene.
			int sceneIndex = (int)GameMgr.g_euSceneType - 1;
			
			if (m_arrScene [sceneIndex] == null) {
				this.m_arrScene [sceneIndex] = this.CreateScene (sceneIndex);
			}

			// Remembers which scene made the element for this pipe, so recovery goes to that scene
			// even after m_oScene changes. Recovery removes it again.
			this.m_dictEndlessScene.Add(pipeIndex, m_arrScene [sceneIndex]);
		}

		// In both modes the element itself is generated by the current scene.
		m_oScene.GenerateSceneElement(pipeIndex, pipeId, cpData);
	}

	public void RecoverSceneElement(int pipeIndex) {
		if (GameMgr.g_euLevelType == EuLevelType.eu_endless_level) {

			// In endless mode, a pipe index with no recorded scene is ignored.
			if (m_dictEndlessScene.ContainsKey (pipeIndex)) {
				m_dictEndlessScene [pipeIndex].RecoverSceneElement (pipeIndex);
				m_dictEndlessScene.Remove (pipeIndex);
			}
		} else {
			m_oScene.RecoverSceneElement (pipeIndex);
		}
	}

	public void ChangeLightForestScene(int pipeIndex) {

		// A flag of 1 darkens the light and any other value lightens it.
		if (m_oScene.GetCreateSceneElemFlagInLevelMode(pipeIndex) == 1)
			LightControl.GetInstance ().Darken ();
		else
			LightControl.GetInstance ().Lighten ();
	}


	/// <summary>
	/// Scene types not listed here return null.
	/// </summary>
	public static string[] GetSceneElem(EuSceneType sceneType) {
		SceneElemName elemName = new SceneElemName ();
		switch (sceneType) {
		case EuSceneType.eu_scene_city:
			return elemName.GetCityElem ();
			
		case EuSceneType.eu_scene_forest:
			return elemName.GetForest ();
			
		case EuSceneType.eu_scene_desert:
			return elemName.GetEgyptDesert ();
			
		case EuSceneType.eu_scene_glacier_jokul:
			return elemName.GetGlacier ();
		}

		return null;
	}
}
