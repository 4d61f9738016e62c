/*
 * Sets up and runs one play session. On Awake it reads the static level and scene selections,
 * builds a pipe manager and a scene manager, spawns the player at the pipe start and places props
 * on pipes 0 and 1. During play, other objects call in as the player advances through pipe layers.
 * Each advance creates the next pipe and recycles pipes two layers back, then one frame later
 * clears props one layer back and generates props one layer ahead. Energy recovery runs once per
 * second, and also every frame while paused. A revive resets the roler and camera, stops looping
 * effect sounds and arms ResetData to run the registered reset callbacks once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameMgr : MonoBehaviour {

	/// <summary>
	/// Set in Awake and cleared in OnDestroy only while it still points at this object, so a newer
	/// manager's reference is not wiped.
	/// </summary>
	private static GameMgr m_oInstance;
    public GameObject m_objVRModeResultUI;
    public GameObject m_objVRStartUI;
    /// <summary>
    /// Set by Revive. ResetData returns at once unless this is true and clears it when it runs, so
    /// each revive releases the callbacks a single time.
    /// </summary>
    public bool m_bExecuteReset = false;
    /// <summary>
    /// Static, so a choice made before this scene loads is still there in Awake, where it picks
    /// between endless and selected-level setup.
    /// </summary>
    public static EuLevelType g_euLevelType = EuLevelType.eu_normal_level;
    private GameObject m_objPlayer;
	public EU_GAME_STATE m_euGameState;

	public PipeMgr m_oPipeMgr;
	private SceneMgr m_oSceneMgr;
    private CGameDataMgr m_oGameData;

	private bool m_bRecoverLayerPipe = false;
	private int m_iRecoverPipeNum = 0;

    /// <summary>
    /// Static. Awake sets it, at random for endless levels or from the selected scene index
    /// otherwise. The background audio and forest-lighting methods read it.
    /// </summary>
    public static EuSceneType g_euSceneType;
    
    public GameSceneAudio m_oGameSceneAudio;

    //ResetData
    public List<Common.ActionDelegate> onReset;

	public static GameMgr Instance { get { return m_oInstance; } }
	public SceneMgr SceneMgr { get { return m_oSceneMgr; } }

    /// <summary>
    /// Does nothing until PlayBackground assigns m_oGameSceneAudio in Start, so calls made earlier
    /// are dropped.
    /// </summary>
    public void PlayAudio(EuAudioType euAudio)
    {
        if(m_oGameSceneAudio != null)
        {
            m_oGameSceneAudio.PlayAudio(euAudio);
        }
    }

    public void StopAudio(EuAudioType euAudio)
    {
        if(m_oGameSceneAudio != null)
        {
            m_oGameSceneAudio.StopAudio(euAudio);
        }
    }

    /// <summary>
    /// Takes the shared audio instance and starts the background track for the current scene. Any
    /// scene type not listed gets no background.
    /// </summary>
    private void PlayBackground()
    {
        m_oGameSceneAudio = GameSceneAudio.Instance;
        switch(g_euSceneType)
        {
            case EuSceneType.eu_scene_city:
                m_oGameSceneAudio.PlayAudio(EuAudioType.eu_city_background);
                break;
            case EuSceneType.eu_scene_forest:
                m_oGameSceneAudio.PlayAudio(EuAudioType.eu_forest_background);
                break;
            case EuSceneType.eu_scene_desert:
                m_oGameSceneAudio.PlayAudio(EuAudioType.eu_egypt_background);
                break;
            case EuSceneType.eu_scene_glacier_jokul:
                m_oGameSceneAudio.PlayAudio(EuAudioType.eu_glacier_background);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Order matters here: the pipe manager must exist before CreateRoler and GenerateProp read its
    /// start position and pipe data.
    /// </summary>
    void Awake ()
    {
		m_oInstance = this;
        m_oGameData = CGameDataMgr.Instance;

        onReset = new List<Common.ActionDelegate>();

        UIMgr.Instance.InitUIParent();

        Time.timeScale = 1.0f;

        CommonData.Init();

		if (g_euLevelType == EuLevelType.eu_endless_level)
		{
		    // The integer overload of Random.Range excludes its upper bound, so this gives scene
		    // values 1 through 4.
		    g_euSceneType = (EuSceneType)Random.Range(1, 5);

		    // With the small-phone configuration no scene manager is created. m_oSceneMgr stays
		    // null, and the null checks in GenerateProp, Recover and ChangeLightForestScene then
		    // skip all scene elements.
		    if (CGameDataMgr.g_euPhoneConfig == EuPhoneConfiguration.eu_config_smallphone)
		    {
		    }
		    else
		    {
		        m_oSceneMgr = new SceneMgr(g_euSceneType);
		    }

		    m_oPipeMgr = new EndlessModePipeMgr();
            
            Platform.FlurryEnterEndlessLevel();
		}
		else
		{
            switch (g_euLevelType)
            {
                case EuLevelType.eu_normal_level:
                {
                    Platform.FlurryEnterLevelTimes(SelectLevelUI.g_SelectLevelId - 1);
                }
                break;
                case EuLevelType.eu_vr_level:
                {
                    Platform.flurryEvent_VREnter(m_oGameData.m_iCurVRLevelIndex + 1);
                }
                break;
                default:
                break;
            }

		    g_euSceneType = EuSceneType.eu_scene_desert;
		    // The selection indexes count from zero and the scene and level values count from one.
		    // For example, selected scene index 2 gives scene value 3.
		    int sceneIndex = SelectUI.m_iSelectSceneIndex + 1;
		    g_euSceneType = (EuSceneType)(sceneIndex);
		    int levelIndex = SelectUI.m_iSelectLevelIndex + 1;
                    
		    LevelData tLevelData = new LevelData(g_euSceneType);
		    // One pipe-count array feeds both the tool allocation and the pipe manager, so both
		    // work from the same layout.
		    int[] pipeNum = tLevelData.GetPipeNum(SelectUI.m_iSelectLevelIndex);
            ToolProductor.Instance.AllocationTool(pipeNum, levelIndex);

		    int initHeight = tLevelData.GetInitHeight(SelectUI.m_iSelectLevelIndex);
		    int[] caveData = tLevelData.GetCaveArr(SelectUI.m_iSelectLevelIndex);   

		    m_oPipeMgr = new PipeMgr(initHeight, pipeNum, g_euSceneType);
		    m_oSceneMgr = new SceneMgr(sceneIndex, levelIndex, caveData);
		}

        if (g_euLevelType == EuLevelType.eu_special_level_coin)
        {
            Platform.FlurryEnterSpecialLevel("coinSpecialLevel");
        }
        else if (g_euLevelType == EuLevelType.eu_special_level_gems)
        {
            Platform.FlurryEnterSpecialLevel("gemsSpecialLevel");
        }

        CreateRoler();

		// The game starts in the "before" state. ResetRoler moves it to countdown and
		// ResetGameState moves it to running.
		m_euGameState = EU_GAME_STATE.enum_game_state_before;

        // Only pipe indexes 0 and 1 get props up front. Later pipes get theirs when layers advance
        // in GenerateAndRecoverProp.
        GenerateProp(0);
        GenerateProp(1);

        if(!m_oGameData.IsFinishTutorial() || SelectLevelUI.g_SelectLevelId == 1)
        {
            // The hint appears after 7 seconds and HideRotateFlag removes it 5 seconds later.
            // Invoke finds these methods by their string names, so renaming them breaks the calls
            // without any error.
            Invoke("ShowRotateFlag", 7.0f);
        }

        // On devices without a gyroscope, the VR result UI is placed at z 515 in its parent's
        // space.
        if(!SystemInfo.supportsGyroscope && m_objVRModeResultUI != null)
        {
            m_objVRModeResultUI.transform.localPosition = new Vector3(0f, 0f, 515f);
        }
	}

    void ShowRotateFlag()
    {
        UIMgr.Instance.ActiveTutorialUI();
        TutorialUI.Instance.ActiveToRotate("Tilt your phone to turn left or right");    
		Invoke("HideRotateFlag", 5.0f);
    }

    void HideRotateFlag()
    {
        TutorialUI.Instance.InactiveRotate();        
    }

    void CreateRoler()
    {
        m_objPlayer = Instantiate(Resources.Load("Roler/Player", typeof(Object))) as GameObject;
        m_objPlayer.transform.forward = m_oPipeMgr.GetRolerInitForward();
        Vector3 vtRolerInitPos = m_oPipeMgr.GetRolerInitPos();
        // Puts the player 37 units behind the pipe start along world z, facing the pipe's start
        // direction.
        vtRolerInitPos.z -= 37f;
        m_objPlayer.transform.position = vtRolerInitPos;
        m_objPlayer.name = "Player";
    }

	/// <summary>
	/// Clears the singletons of the helper managers so that the next game scene creates fresh ones
	/// instead of reusing objects tied to this one.
	/// </summary>
	void OnDestroy()
	{
		if(m_oInstance == this)
		{
			m_oInstance = null;
		}
		CalculateTime.m_oInstance = null;
		RevealDangerMgr.Destroy();
		SprayEffectMgr.Destroy();
        ToolProductor.Destroy();
        My3DUIClickMgr.Destroy();
        EndlessModeObstacleMgr.Destroy();

        if(SubTutorial.Instance != null)
        {
            SubTutorial.Instance = null;
        }
	}

	void Start () 
	{
        PlayBackground();
		
		// Runs every second after a one-second delay. Update adds a call every frame while the
		// state is pause.
		InvokeRepeating( "RecoveryEnergy", 1.0f, 1.0f );
	}

	void RecoveryEnergy()
	{
		if( m_oGameData != null )
		{
			m_oGameData.RecoveryEnergy();
		}
	}

	void Update () 
	{
		if(m_euGameState == EU_GAME_STATE.enum_game_state_pause)
		{
			RecoveryEnergy();
		}
	}

    public void AddEventDelegate( Common.ActionDelegate del )
    {
        onReset.Add(del);
    }
    /// <summary>
    /// The list is swapped for a new one holding only the non-null delegates, and then the old list
    /// is run. For example, [A, null, B] becomes [A, B], and A then B are called. A delegate
    /// registered during the calls goes into the new list, so it first runs on the next reset. The
    /// kept delegates run again on every later reset.
    /// </summary>
    public void ResetData()
    {
        if (m_bExecuteReset == false)
            return;
        m_bExecuteReset = false;
        if (onReset != null)
        {
            List<Common.ActionDelegate> onResetCopy = onReset;
            onReset = new List<Common.ActionDelegate>();

           
            for (int i = 0; i < onResetCopy.Count; i++)
            {
                Common.ActionDelegate del = onResetCopy[i];
                if (del != null)
                {
                    onReset.Add( del );
                }
            }

            for (int i = 0; i < onResetCopy.Count; i++)
            {
                if (onResetCopy[i] != null)
                {
                    onResetCopy[i]();
                }
            }
        }
    }

    public Vector3 GetBeginSlidePos()
    {
        return m_oPipeMgr.GetRolerInitPos();
    }

	public void ResetRoler()
	{
		// Countdown state. The player is put back using this pipe manager's data, and the camera
		// is reset with it.
		m_euGameState = EU_GAME_STATE.enum_game_state_countdown;
		Player.GetInstance().ResetRolerData(m_oPipeMgr);
		CameraFollow.GetInstance().ResetCameraData();
	}

	public void ResetGameState()
	{
		// Switches to running and restarts the timer's begin time, so time spent in the countdown
		// is not counted.
		m_euGameState = EU_GAME_STATE.enum_game_state_running;
		CalculateTime.GetInstance().ResetBeginTime();
		Player.GetInstance().SetCurPlayAnim(EuAnimationType.anim_hypsokinesis);
		CameraFollow.GetInstance().ExecuteOffCoroutine();
	} 

	public void ChangeLightForestScene(int pipeIndex)
	{
		if( g_euSceneType == EuSceneType.eu_scene_forest )
		{
			if( m_oSceneMgr != null )
			{
				m_oSceneMgr.ChangeLightForestScene( pipeIndex );
			}
		} 
	}

	public void LightForestScene()
	{
		if( g_euSceneType == EuSceneType.eu_scene_forest )
		{
			LightControl.GetInstance().Lighten();
		}
	}

	private void DarkForestScene()
	{
		if( g_euSceneType == EuSceneType.eu_scene_forest )
		{
			LightControl.GetInstance().Darken();
		}
	}

	/// <summary>
	/// Spreads the work over two frames: pipe creation and recycling in the first, props in the
	/// next.
	/// </summary>
	public void CreateAndRecover(int pipeIndex, int pipeId, int pipeLayer)
	{
		StartCoroutine(AsyCreateAndRecover(pipeIndex, pipeId, pipeLayer));
	}

	IEnumerator AsyCreateAndRecover(int pipeIndex, int pipeId, int pipeLayer)
	{
		CreateAndRecoverPipe(pipeIndex, pipeId, pipeLayer);
		yield return null;
		GenerateAndRecoverProp(pipeIndex, pipeId, pipeLayer);
		yield return null;
	}

	void CreateAndRecoverPipe(int pipeIndex, int pipeId, int pipeLayer)
	{
	    // Deletes the pipes two layers below the one entered, keeping the layer just behind the
	    // player. For example, entering layer 5 deletes the pipes of layer 3.
	    int recycleLayer = pipeLayer - 2;
        // A layer with no entry is skipped, as happens near the start: entering layer 1 looks up
        // layer -1.
        if (m_oPipeMgr.m_dictPipeIndexOfLayerData.ContainsKey(recycleLayer))
        {
            LayerPipeIndex layerData = m_oPipeMgr.m_dictPipeIndexOfLayerData[recycleLayer];
            int[] arPipeId = layerData.GetPipeIdList();
            for (int i = 0; i < arPipeId.Length; i++)
            {
                RecyclePipe(arPipeId[i]);
            }
        }

		m_oPipeMgr.CreateNextPipe(pipeIndex);
		
	}

	public void RecyclePipe(int pipeIndex)
	{
		m_oPipeMgr.DeleteOldPipe(pipeIndex);
	}

	public Vector3 GetCurStandDir(int index, int pipeLayer, out Vector3 vtRight)
	{

	    return m_oPipeMgr.GetCurDirect(index, pipeLayer, out vtRight);
	}

	public Vector3 GetNextPoint(int index, int pipeLayer, bool bShark)
	{
		Vector3 vtNextPoint = m_oPipeMgr.GetNextPoint(index, pipeLayer);
      
               // When bShark is false, the returned point is raised 5 units in y.
               if(!bShark)
			   {
					vtNextPoint.y += 5;
			   }

       
		return vtNextPoint;
	}

	public bool ExistNextPoint(int index)
	{
		return m_oPipeMgr.ExistNextPoint(index);
	}

	public void ResetCurPipeSlidePointIndex(int index, int pipeLayer)
	{
		m_oPipeMgr.ResetCurPipeSlidePointIndex(index, pipeLayer);
	}

	public GameObject CreateSplash()
	{
		GameObject objSplash = Instantiate( Resources.Load("Particle/Splash", typeof(GameObject)) ) as GameObject;
		objSplash.transform.parent 		= transform;
		// Returned inactive and parented to this object; the caller turns it on when needed.
		objSplash.SetActiveRecursively(false);

		return objSplash;
	}

	public GameObject CreateSharkSplatter()
	{
		GameObject objSharkSplatter = Instantiate( Resources.Load("Particle/Smoke", typeof(GameObject)) ) as GameObject;
		objSharkSplatter.transform.parent  = transform;
		objSharkSplatter.SetActiveRecursively(false);

		return objSharkSplatter;
	}

	void GenerateAndRecoverProp(int pipeIndex, int pipeId, int layer)
	{
	    ChangeLightForestScene(pipeIndex);

        // Props are recovered one layer back and generated one layer ahead. Entering layer 5
        // clears props on layer 4 and adds them on layer 6, one frame after layer 3's pipes were
        // deleted.
        int recycleLayer = layer - 1;
        if (m_oPipeMgr.m_dictPipeIndexOfLayerData.ContainsKey(recycleLayer))
        {
            LayerPipeIndex layerData = m_oPipeMgr.m_dictPipeIndexOfLayerData[recycleLayer];
            int[] arPipeId = layerData.GetPipeIdList();
            for (int i = 0; i < arPipeId.Length; i++)
            {
                Recover(arPipeId[i]);
            }
        }

        int genLayer = layer + 1;
        if (m_oPipeMgr.m_dictPipeIndexOfLayerData.ContainsKey(genLayer))
        {
            LayerPipeIndex layerData = m_oPipeMgr.m_dictPipeIndexOfLayerData[genLayer];
            int[] arPipeId = layerData.GetPipeIdList();
            for (int i = 0; i < arPipeId.Length; i++)
            {
                GenerateProp(arPipeId[i]);
            }
        }
	   
	}

	void GeneratePropLayer(int layer)
	{
	    if (m_oPipeMgr.m_dictPipeIndexOfLayerData.ContainsKey(layer))
	    {
	        LayerPipeIndex layerData = m_oPipeMgr.m_dictPipeIndexOfLayerData[layer];
	        int[] arPipeId = layerData.GetPipeIdList();
	        for (int i = 0; i < arPipeId.Length; i++)
	        {
                GenerateProp(arPipeId[i]);
	        }
	    }
	}

	void GenerateProp(int pipeIndex)
	{
		if( m_oPipeMgr == null )
		{
			return;
		}

		ComponentData tComponentData = m_oPipeMgr.GetCurComponentData(pipeIndex);
		int tPipeId = m_oPipeMgr.GetCurPipeId(pipeIndex);
		// Both values mean no pipe exists at this index, so no scene elements are generated for
		// it.
		if (tPipeId == -1 || tPipeId == CommonData.INVALID_PIPE_ID)
			return;

		if( m_oSceneMgr != null )
		{
			m_oSceneMgr.GenerateSceneElement(pipeIndex, tPipeId, tComponentData);
		}
	}

	void RecoverPropLayer(int layer)
	{
        if (m_oPipeMgr.m_dictPipeIndexOfLayerData.ContainsKey(layer))
        {
            LayerPipeIndex layerData = m_oPipeMgr.m_dictPipeIndexOfLayerData[layer];
            int[] arPipeId = layerData.GetPipeIdList();
            for (int i = 0; i < arPipeId.Length; i++)
            {
                Recover(arPipeId[i]);
            }
        }
	}

	void Recover(int pipeIndex)
	{
		if( m_oSceneMgr != null )
		{
			m_oSceneMgr.RecoverSceneElement( pipeIndex );
		}
	}

	public Vector3 GetNearestPointToRoler(int pipeIndex)
	{
		return m_oPipeMgr.GetNearestPointToRoler(pipeIndex);
	}

	public void Revive()
	{
		// Puts the roler back into countdown before reactivating its carrier, so the revive starts
		// from the pipe's reset point.
		ResetRoler();
		Player player = Player.GetInstance();
		player.ActiveCarrier();

		// Stops the looping sounds of effects that were active when the player failed, so they
		// don't carry over into the revived run.
		StopAudio(EuAudioType.eu_debuff);
		StopAudio(EuAudioType.eu_shield);
		StopAudio(EuAudioType.eu_magnet);
		StopAudio(EuAudioType.eu_shark);
		StopAudio(EuAudioType.eu_acc);
		StopAudio(EuAudioType.eu_loop_pillar);

        // Starts the on-screen countdown. Going by ResetGameState, the game returns to running
        // once the countdown finishes.
        GameControlUI.Instance.CountDown();

		player.m_bRevive = true;
        // Lets the next ResetData call run the registered callbacks.
        m_bExecuteReset = true;
	}
}
