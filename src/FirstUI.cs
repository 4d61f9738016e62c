/*
 * Builds and runs the title screen. Awake loads a panel without buttons and a pipe model. On
 * phones not configured as small it also loads a boy panel. It then registers the four child
 * buttons with their sign numbers and hides them. Start staggers timed calls: the boy falls, the
 * title and tail slide in, and the buttons scale in at 1.4 s. Then start begins a ping-pong pulse,
 * and a finger points at it while the tutorial is unfinished. Click handlers route by sign, and
 * the static Instance is cleared in OnDestroy only if it still points here.
 */
using UnityEngine;

public class FirstUI : UILogic {
	/// <summary>
	/// Public, so the inspector can replace this default straight line from (0,0) to (1,1).
	/// </summary>
	public AnimationCurve m_animationCurve = new AnimationCurve 
	(
		new Keyframe(0f, 0f),
		new Keyframe(1f, 1f)
	);

	/// <summary>
	/// The three objects made in Awake are separate instantiated objects, so they are destroyed
	/// here with this screen.
	/// </summary>
	void OnDestroy( )
	{
		if ( null != objBoyPanel ) {
			Object.Destroy( objBoyPanel );
			objBoyPanel = null;
		}

		if ( null != objPipeModelParent ) {
			Object.Destroy( objPipeModelParent );
			objPipeModelParent = null;
		}

		if ( null != objNoBtnPanel ) {
			Object.Destroy( objNoBtnPanel );
			objNoBtnPanel = null;
		}

		if ( _instance == this ) {
			_instance = null;
		}
	}

	public static FirstUI Instance {
		get {
			return _instance;
		}
	}
	
	void Awake( )
	{
		// Each Awake overwrites the instance, so the last FirstUI created is the one returned.
		_instance = this;

		objNoBtnPanel = Instantiate( Resources.Load("UI/FirstUINoBtn", typeof(GameObject)) ) as GameObject;
		UIMgr.Instance.SetToChildObject( objNoBtnPanel.transform );
		
		Transform trsChild = objNoBtnPanel.transform.FindChild( "Container" );

		m_trsDownWater = trsChild.FindChild( "TextureWaterDown" );
		
		m_oGameData = CGameDataMgr.Instance;

		m_euUIType = EuUIType.enum_first_ui;

		objPipeModelParent = Instantiate( Resources.Load("UI/shui_pian", typeof(GameObject)) ) as GameObject;
		objPipeModelParent.transform.position = new Vector3( 0.03f, 0.1097174f, -0.867f );
		objPipeModelParent.transform.eulerAngles = new Vector3( 64.234f, 359.5372f, 196.013f );

		// On small phones no boy panel exists and the lower water is hidden; PlayBoyAnim and
		// AddPingpongAnim null-check FirstUIBoyPanel.Instance around the boy calls.
		if ( CGameDataMgr.g_euPhoneConfig != EuPhoneConfiguration.eu_config_smallphone ) {
			objBoyPanel = Instantiate( Resources.Load("UI/FirstUIChildBoy", typeof(GameObject)) ) as GameObject;
			UIMgr.Instance.SetToChildObject( objBoyPanel.transform );
		} else {
			m_trsDownWater.gameObject.SetActiveRecursively( false );
		}
		
		// GetComponentInChildren<Transform>() returns this object's own Transform, and enumerating
		// a Transform yields its direct children, so only immediate children are matched by name.
		// Each button's sign (790, 791, 792, 6000) is what the touch and click handlers switch on;
		// all four stay hidden until ActiveButton.
		foreach (Transform t in base.transform.GetComponentInChildren<Transform>()) {
			GameObject go = t.gameObject;
			switch ( t.name ) {
				case "BtnMoregame":
					Init( go, 792, true );
					objMoregame = go;
					go.SetActiveRecursively( false );
					break;
				case "BtnSet": 
					Init( go, 791, true );
					objSet = go;
					go.SetActiveRecursively( false );
					break;
				case "BtnStart": 
					Init( go, 790, true );
					objStart = go;
					go.SetActiveRecursively( false );
					break;
				case "BtnVRPlay": 
				    Init( go, 6000, true );
				    objVRPlay = go;
				    go.SetActiveRecursively( false );
				    break;
			}
		}

		trsTitle = trsChild.FindChild( "TextureTitle" );

		trsTitleTail = trsChild.FindChild( "TextureTitleTail" );
		trsTitleTail.gameObject.active = false;

		// Needs BtnMoregame to have been found by the loop above; the hint sprite stays off once
		// more games has been entered.
		m_spriteMoreGameHint = objMoregame.transform.FindChild( "SpriteHint" ).GetComponent<UISprite>( );
		if ( m_oGameData.IsCompleteEnterOnceMoreGame( ) ) 
		{
			m_spriteMoreGameHint.enabled = false;
		}
	}

	void Start( )
	{
		PlayBoyAnim( );

		// Delays measured from Start: title at 0.5 s, tail at 0.7 s, buttons at 1.4 s.
		Invoke( "PlayTitleAnim", 0.5f );
		Invoke( "PlayTitleTailAnim", 0.7f );
		Invoke( "ActiveButton", 1.4f );
	}

	void PlayBoyAnim( )
	{
		if ( null != FirstUIBoyPanel.Instance ) {
			FirstUIBoyPanel.Instance.PlayFallAnim( );
		}
	}

	void PlayTitleAnim( )
	{
		trsTitle.GetComponent<TweenPosition>( ).PlayForward( );
	}

	void PlayTitleTailAnim( )
	{
		trsTitleTail.gameObject.active = true;
		trsTitleTail.GetComponent<TweenPosition>( ).PlayForward( );
	}

	void ActiveButton( )
	{
		objStart.SetActiveRecursively( true );
		objStart.GetComponent<TweenScale>( ).PlayForward( );

		objVRPlay.SetActiveRecursively( true );
		objVRPlay.GetComponent<TweenScale>( ).PlayForward( );

		objSet.SetActiveRecursively( true );
		objSet.GetComponent<TweenScale>( ).PlayForward( );

		objMoregame.SetActiveRecursively( true );
		objMoregame.GetComponent<TweenScale>( ).PlayForward( );
		
		// Fires 1.5 s after Start, once the buttons' entrance scale has begun.
		Invoke( "AddPingpongAnim", 0.1f );

		//未完成引导关卡，则执行开始按钮的伸缩动画引导
		if ( !m_oGameData.IsFinishTutorial( ) ) {
			Invoke( "ShowTutorial", 0.5f );
		}
	}

	public void ShowTutorial( )
	{
		if ( m_oGameData.IsFinishTutorial( ) ) {
			return;
		}
		
		// Creates the tutorial UI when none exists, so the finger call below has a target.
		if ( null == TutorialUI.Instance ) {
			UIMgr.Instance.ActiveTutorialUI( );
		}
		
		TutorialUI.Instance.ActiveFinger( objStart.transform.localPosition, objStart.transform );

		// The title's step is taken only while the tutorial is at it; later steps belong to other screens.
		if ( EuTutorialStepTask.None == m_oGameData.m_oTutorialControl.m_euTutorialNextStep && EuTutorialTask.eu_first_ui_start == m_oGameData.m_oTutorialControl.m_euCurTask ) {
			m_oGameData.m_oTutorialControl.EnableToNextStepTask( );
		}
	}

	void AddPingpongAnim( ) {
		
		// Adds a second TweenScale beside the entrance one; it pulses the start button between
		// scale 1 and 1.1 every 0.8 s.
		m_oStartScale = objStart.AddComponent<TweenScale>( );
		m_oStartScale.from = Vector3.one;
		m_oStartScale.to = new Vector3( 1.1f, 1.1f, 1.1f );
		m_oStartScale.duration = 0.8f;
		m_oStartScale.style = UITweener.Style.PingPong;
		m_oStartScale.PlayForward( );

		if ( null != FirstUIBoyPanel.Instance ) {
			FirstUIBoyPanel.Instance.BeginWaveAnim( );
		}
		
		Platform.ShowFeatureView( );
	}
	
	void Update( )
	{
		// Escape first closes a showing full-screen small view; only a later press hides the
		// feature view and opens the exit dialog.
		if ( InputAndroidEscape( ) ) {

			//全屏小view显示时，以点击escape，隐藏全屏小view
			if ( Platform.IsFullScreenSmallShowing( ) ) {
				Platform.HideFullScreenSmall( );
				return;
			}

			Platform.HideFeatureView( );
			UIMgr.Instance.ActiveExitUI( );
		}
	}
	
	/// <summary>
	/// Pressing start stops the ping-pong scale, and releasing it in OnBtnLeave restarts it; a
	/// press before the ping-pong is added has none to stop.
	/// </summary>
	public override void OnBtnTouch( BaseButton obj )
	{
		switch ( obj.iSign ) {
			case 790:
				if ( null != m_oStartScale ) {
					m_oStartScale.enabled = false;
				}
				break;
		}
	}
	
	public override void OnBtnClick( BaseButton obj )
	{
		//未完成引导关卡，且进入的不是引导关卡，则返回
		if ( !m_oGameData.IsFinishTutorial( ) && 790 != obj.iSign ) {
			return;
		}
		
		UISceneAudio.Instance.PlayAudio( EuAudioType.eu_button );
		UIMgr oUIMgr = UIMgr.Instance;
		// Clicks are dropped unless this screen is the top UI, for example while settings is open
		// over it.
		if ( oUIMgr.m_euTopUI != m_euUIType ) {
			return;
		}
		
		switch ( obj.iSign ) {
			case 790:
				//引导：开始按钮发生点击情况，则设置引导进度
				if ( !m_oGameData.IsFinishTutorial( ) ) {
					// Progress advances only when no step is already pending, so a second start
					// click cannot skip a step.
					if ( EuTutorialStepTask.None == m_oGameData.m_oTutorialControl.m_euTutorialNextStep ) {
						TutorialUI.Instance.InactiveFinger( );
						m_oGameData.m_oTutorialControl.SetNextStepTask( );
					}
				}
			
				//---关闭首页UI，打开选关UI
				// A start pressed before the finger shows leaves no finger to come over level select.
				CancelInvoke( "ShowTutorial" );
				oUIMgr.InactiveFirstUI( );
				oUIMgr.ActiveSelectLevelUI( );

				if ( null != objPipeModelParent ) {
					objPipeModelParent.SetActiveRecursively( false );
				}
				// The button panel is hidden through InactiveFirstUI, but the extra panel and pipe
				// model are separate objects and are hidden here.
				objNoBtnPanel.SetActiveRecursively( false );

				Platform.HideFeatureView( );
			
				break;
			case 791:
				oUIMgr.ActiveSettingUI( );
				// Tells settings which screen to return to.
				SettingUI.Instance.BackUI = EuUIType.enum_first_ui;
				break;
			case 792:
				Platform.ShowMoreGames( );

				//设置提示标记
				if ( !m_oGameData.IsCompleteEnterOnceMoreGame( ) ) {
					// Both the sprite and the stored flag are set, so the hint stays hidden after
					// the next Awake.
					m_spriteMoreGameHint.enabled = false;
					m_oGameData.SetEnterMoreGameHint( );
				}
			
				break;
			case 6000:
				UIMgr.Instance.ActiveVRNoSupportHintUI( );
				break;
		}
	}
	
	public void EnterVR( )
	{
		UISceneAudio.Instance.PlayAudio( EuAudioType.eu_button );

		// These statics keep their values through LoadLevel, so the shift scene starts with VR
		// mode and the first VR level set.
		GameMgr.g_euLevelType = EuLevelType.eu_vr_level;
		m_oGameData.m_iCurVRLevelIndex = 0;

		UIMgr.Instance.SetSelectLevelData( CommonData.GetVRModeLevelID( m_oGameData.m_iCurVRLevelIndex ) - 1);
		ShiftSceneMgr.g_bVRMode = true;
		ShiftSceneMgr.g_euToSceneType = EuToSceneType.eu_vr_scene;
		Platform.HideFeatureView( );
		
		Application.LoadLevel( CommonData.SHIFT_SCENE_NAME );
	}
	
	public override void OnBtnLeave( BaseButton obj )
	{
		switch ( obj.iSign ) {
			case 790:
				if ( null != m_oStartScale ) {
					// Re-enabling alone would leave the tween paused, so PlayForward restarts the
					// pulse.
					m_oStartScale.enabled = true;
					m_oStartScale.PlayForward( );
				}
				break;
		}
	}

	Transform trsTitle;
	Transform trsTitleTail;
	GameObject objMoregame;
	GameObject objSet;
	GameObject objStart;
	GameObject objVRPlay;
	GameObject objPipeModelParent;

	/// <summary>
	/// Null until AddPingpongAnim runs, which is why the touch handlers check it.
	/// </summary>
	TweenScale m_oStartScale;
	
	UISprite m_spriteMoreGameHint;

	GameObject objBoyPanel;
	public Transform m_trsDownWater;

	static FirstUI _instance;

	GameObject objNoBtnPanel;
}
