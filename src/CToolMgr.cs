/*
 * Runs the player's timed power-ups and hazards. The constructor fills a delegate table indexed by
 * EuProp, and DealTool and DealActive dispatch through it. DealActive first lets shield, shark,
 * auto-fly or bucket defence absorb reverse, slow-down and bucket pickups. Each Deal method sets
 * an active flag and a countdown. UpdateToolTime decrements every countdown by Time.deltaTime and
 * calls the matching Disable method once a countdown is negative; each Disable method does nothing
 * unless its flag is set. Ending shark or auto-fly starts a 5 s revive shield during which the
 * player blinks.
 */
using UnityEngine;
using Common;

public class CToolMgr
{
	/// <summary>
	/// Handlers indexed by the integer value of EuProp; the array length is the value of
	/// eu_prop_default, so each prop below it has a slot.
	/// </summary>
	private ActionDelegate[] m_arrToolAction = null;
	private int m_iActionCount = 0;
	
	public GameObject m_objSpeedLine;
	public GameObject m_objSpeedDown;
	public GameObject m_objMagnet;
	public GameObject m_objReverse;
	public GameObject m_objShark;
	public GameObject m_objShield;
	public GameObject m_objGlider;
	
	/// <summary>
	/// Public flags read elsewhere, for example by CCoin to decide whether the magnet pulls coins.
	/// </summary>
	public bool m_bMagnetActive = false;
    public bool m_bReverseActive = false;
    public bool m_bSharkActive = false;
	public bool m_bActiveAutoSlide = false;
	public bool m_bSpeedUpActive;
	public bool m_bSpeedDownActive;
	public bool m_bDoubleCoinActive;
	public bool m_bShieldActive;
	
	/// <summary>
	/// Remaining seconds of each effect; a negative value means expired, and -1 is the reset value.
	/// </summary>
	public float fMagnetUsingTime;
    public float fReverseTime;
    public float fSpeedUpTime;
	public float fSpeedDownTime;
	public float fDoubleCoinUsingTime;
	public float fSharkTime;
	public float fShieldTime;
	public float fAutoFlyTime;
	public bool m_bActiveAutoFly = false;
	public bool m_bInitAutoFlyData = false;
	// the revive shield time
	public float fReviveShieldTime;
	/// <summary>
	/// Set by ActiveReviveShield and cleared on the first update after fReviveShieldTime goes
	/// negative, so ResetRolerBlink runs once per revive shield.
	/// </summary>
	bool m_bActiveReviveShield = false;
	
	
	private Player m_oPlayer = null;
	private GameMgr m_oGameMgr = null;
	private CameraFollow _oCameraFollow = null;

  public CToolMgr(Player player)
	{
		this.m_oPlayer = player;
		m_oGameMgr = GameMgr.Instance;
		m_iActionCount = (int)EuProp.eu_prop_default;
		m_arrToolAction = new ActionDelegate[m_iActionCount];
		
		SetAction(EuProp.eu_prop_magnet, DealToolMagnet);
		SetAction(EuProp.eu_prop_speeddown, DealToolSpeedDown);
		SetAction(EuProp.eu_prop_speedup, DealToolSpeedUp);
		SetAction(EuProp.eu_prop_reverse, DealToolReverseOp);
		SetAction(EuProp.eu_prop_shark, DealToolShark);
		SetAction(EuProp.eu_prop_doublecoin, DealToolDoubleCoin);
		SetAction(EuProp.eu_prop_shield, DealToolShield);
		SetAction(EuProp.eu_prop_bucket, DealBucketEffect);
		SetAction(EuProp.eu_prop_auto_fly, DealToolAutoFly);
		// Starts with every timer expired.
		ClearToolTime();
	}
	
	/// <summary>
	/// Fetches the CameraFollow singleton lazily, on the first camera effect, and caches it.
	/// </summary>
	private CameraFollow m_oCameraFollow
	{
		get {
			if ( _oCameraFollow == null)
			{
				_oCameraFollow = CameraFollow.GetInstance();
			}
			return _oCameraFollow;
		}
	}
	
	private void SetToolTotalTime(EuProp prop, float time)
	{
		if (prop == EuProp.eu_prop_default)
			return;
	}
	
    //give the specific total time information of each tool's function
    private void SetAction(EuProp prop, ActionDelegate dgAction)
    {
        if (prop == EuProp.eu_prop_default)
            return;
        int iIndex = (int)prop;
        m_arrToolAction[iIndex] = dgAction;
    }
    //play the audio clip
    private void PlayAudio(EuAudioType audioType)
    {
        m_oGameMgr.PlayAudio(audioType);
    }
    //stop the audio clip
    private void StopAudio(EuAudioType audioType)
    {
        m_oGameMgr.StopAudio(audioType);
    }
	
    // Deal the tool reaction according to the different type
    public void DealTool(EuProp toolType)
    {
        int iIndex = (int)toolType;
		// Props without a handler, such as debris, leave a null slot and are ignored.
		if (m_arrToolAction[iIndex] != null)
			m_arrToolAction[iIndex]();
    }
	
    // Deal with the tools to who will be effect, according to shield, shark and AutoFly
    public void DealActive(EuProp tool, CBaseTool baseProp)
    {
        if (tool == EuProp.eu_prop_default)
            return;
		// do with the range problem
		if (m_bShieldActive || m_bSharkActive || m_bActiveAutoFly || (tool==EuProp.eu_prop_bucket && m_oPlayer.IsDefendBucket()))
		{
			  if (tool == EuProp.eu_prop_reverse || tool == EuProp.eu_prop_speeddown || tool == EuProp.eu_prop_bucket)
			  {
				  PlayAudio(EuAudioType.eu_obstacle);
				  baseProp.DisappearByShieldProp();
				  return;
			  }
		}
        int iIndex = (int)tool;
        if (m_arrToolAction[iIndex] != null)
            m_arrToolAction[iIndex]();
		// After the handler runs, the pickup object deactivates itself.
		baseProp.InactiveMyself();
    }
	
	//----------------------tool object with the functions---------------------
	private void DealToolSpeedDown()
	{
		// Speed up and speed down cancel each other: the other one ends here, before this one
		// starts, so its Disable does not undo this one in the next UpdateToolTime.
		fSpeedUpTime = -1;
		DisableSpeedUp();
		m_oPlayer.SpeedDown();
		m_objSpeedDown.SetActiveRecursively(true);
		fSpeedDownTime = CommonData.TOOL_TIME_SPEEDDOWN;
		PlayAudio(EuAudioType.eu_debuff);
		m_bSpeedDownActive = true;
		GameControlUI.Instance.ActiveSpeedDownIcon();
		
		m_oCameraFollow.SlowCameraEffect();
	}
	
	private void DealToolSpeedUp()
	{
		// Speed-up is ignored while the shark is active.
		if (m_bSharkActive)
			return;
		
		// Mirrors speed-down: any slow-down ends before this speed-up starts.
		fSpeedDownTime = -1;
		DisableSpeedDown();
		fSpeedUpTime = CommonData.TOOL_TIME_SPEEDUP;
		m_oPlayer.SpeedUp();
		PlayAudio(EuAudioType.eu_acc);
		PlayAudio(EuAudioType.eu_buff);
		m_objSpeedLine.SetActiveRecursively(true);
		
		m_bSpeedUpActive = true;
		m_oPlayer.PlayCheer();
		GameControlUI.Instance.ActiveSpeedUpIcon();
		
		m_oCameraFollow.AccCameraEffect();
	}
	
	public void DealToolMagnet()
	{
		if (m_objMagnet == null)
			return;
		m_bMagnetActive = true;
		// In VR the flag and timer still run, but the magnet object is not activated.
		if(ShiftSceneMgr.g_bVRMode){
			
		}
		else{
			m_objMagnet.SetActiveRecursively(true);
		}
		fMagnetUsingTime = CommonData.TOOL_TIME_MAGNET;
		PlayAudio(EuAudioType.eu_magnet);
		PlayAudio(EuAudioType.eu_buff);
		// In first-person view only the renderer is hidden; the object stays active, so
		// UpdateToolTime still rotates it and times it out.
		if ( CameraFollow.g_bFirstPersonFollow)
		{
			m_objMagnet.renderer.enabled = false;
		}
		else
		{
			m_objMagnet.renderer.enabled = true;
		}
	}
	
	public void DealToolShark()
	{
		// ClearToolTime expires every other timer, so the next UpdateToolTime turns off any other
		// active effect; it also clears screen ink.
		ClearToolTime();
		m_oPlayer.ActiveShark();
		fSharkTime = CommonData.TOOL_TIME_SHARK;
		m_bActiveAutoSlide = true;
		m_objShark.SetActiveRecursively(true);
		m_bSharkActive = true;
		
		if(GameMgr.g_euSceneType != EuSceneType.eu_scene_forest)
			m_oCameraFollow.EnableBlur();
		
		/**
		 * the shark and shield are the same effect
		 */
		fShieldTime = CommonData.TOOL_TIME_SHARK;
		m_oPlayer.SetCurPlayAnim(EuAnimationType.anim_swim);
		
		m_oCameraFollow.m_bExistShark = true;
		PlayAudio(EuAudioType.eu_shark);
	}
	
	public void DealToolShield()
	{
		// implemente no more shield, when shark comes.
		if (m_bSharkActive)
			return;
		// The shield cancels reverse and slow-down by expiring their timers, so both end on the
		// next update.
		fReverseTime = -1;
		fSpeedDownTime = -1;
		fShieldTime = CommonData.TOOL_TIME_SHIELD;
		m_bShieldActive = true;
		m_objShield.SetActiveRecursively(true);
		PlayAudio(EuAudioType.eu_shield);
		PlayAudio(EuAudioType.eu_buff);
	}
	
	public void DealToolReverseOp()
	{
		m_bReverseActive = true;
		m_objReverse.SetActiveRecursively(true);
		fReverseTime = CommonData.TOOL_TIME_REVERSE_CONTROL;
		PlayAudio(EuAudioType.eu_debuff);
		
		GameControlUI.Instance.ActiveReverseUI();
	}
	
	public void DealToolDoubleCoin()
	{
		fDoubleCoinUsingTime = CommonData.TOOL_TIME_DOUBLECOIN;
		m_bDoubleCoinActive = true;
		PlayAudio(EuAudioType.eu_buff);
		GameControlUI.Instance.ActiveDoubleCoinIcon();
	}
	// update the tool time
	public void UpdateToolTime()
	{
	    // Timers keep decreasing after they expire; only their sign is checked below.
	    fSpeedUpTime -= Time.deltaTime;
		fSpeedDownTime -= Time.deltaTime;
	    fMagnetUsingTime -= Time.deltaTime;
	    fDoubleCoinUsingTime -= Time.deltaTime;
	    fReverseTime -= Time.deltaTime;
	    fSharkTime -= Time.deltaTime;
		fShieldTime -= Time.deltaTime;
		fReviveShieldTime -= Time.deltaTime;
		fAutoFlyTime -= Time.deltaTime;
		// update the revive shield and the shield effect to make the roler blink all the time
		if (fReviveShieldTime < 0)
		{
			if (m_bActiveReviveShield)
			{
				m_oPlayer.ResetRolerBlink();
				m_bActiveReviveShield = false;
			}
		}
		else
		{
			m_oPlayer.BlinkWithRoler();
			CheckIsPlaySwimAnim();
		}
			
		if (fShieldTime < 0)
			DisableShield();
		else
		{
			m_oPlayer.BlinkWithRoler();
			CheckIsPlaySwimAnim();
		}
		if (fDoubleCoinUsingTime < 0)
		    DisableDoubleCoin();
		// While the magnet is active its object spins at 80 degrees per second; once expired it is
		// disabled.
		if (fMagnetUsingTime >= 0)
			m_objMagnet.transform.Rotate(Vector3.up, 80f*Time.deltaTime);
		else
		    DisableMagnet();
		if (fReverseTime >= 0)
		    m_objReverse.transform.Rotate(Vector3.up, 100f*Time.deltaTime);
		else
		    DisableReverse();
		if (fSharkTime < 0)
		    DisableShark();
		else
		{
			// These shark visuals are reapplied every frame while the shark lasts.
			m_oPlayer.SetCarrierState(false);
			m_oPlayer.SetSprayParticlePos();
			m_oPlayer.SetSmokeParticlePos();
			m_oPlayer.BlinkWithShark();
		}

		if (fSpeedUpTime< 0)
		{
			DisableSpeedUp();
		}

		if (fSpeedDownTime < 0)
			DisableSpeedDown();
		if (fAutoFlyTime >= 0)
		{
			// Elapsed flight time is total minus remaining: with remaining at total minus 0.1 this
			// is skipped, and after 0.2 s the swim animation and carrier state are forced each
			// frame.
			if (CommonData.TOOL_TIME_AUTO_FLY - fAutoFlyTime > 0.2f)
			{
				if (!m_oPlayer.IsPlaySwimAnim())
				{
					m_oPlayer.SetCurPlayAnim(EuAnimationType.anim_swim);
				}
				m_oPlayer.SetCarrierState(false);
			}
		}
		else
			DisableAutoFly();
	}
	
	// check whether the roler play swimming animation, for the shark effect.
	private void CheckIsPlaySwimAnim()
	{
		if ( m_bSharkActive && !m_oPlayer.IsPlaySwimAnim() )
		{
			m_oPlayer.SetCurPlayAnim(EuAnimationType.anim_swim);
		}
	}
	
	// Active the bucket effect
	protected void DealBucketEffect()
	{
		// A defended player is not affected by the bucket.
		if (m_oPlayer.IsDefendBucket())
			return;
		
		Player.GetInstance().ActiveScreenSpray();
		SprayInk.m_oInstance.ActiveSprayInk();
		
		PlayAudio(EuAudioType.eu_debuff);
		PlayAudio(EuAudioType.eu_bucket);
	}
	
	// delay showing the vehicle, for making the rolers animation stage.
	private void DelayShowVehicle()
	{
		m_oPlayer.DelayShowVehicle();
	}
	
	// Reset All the Data
	public void ResetData()
	{
		// Only objects and flags are reset here; timers are left unchanged and ClearToolTime
		// resets them.
		m_objMagnet.SetActiveRecursively(false);
		m_bMagnetActive = false;
		m_objReverse.SetActiveRecursively(false);
		m_bReverseActive = false;
		m_objShark.SetActiveRecursively(false);
		m_bSharkActive = false;
		m_bActiveAutoSlide = false;
		m_objSpeedDown.SetActiveRecursively(false);
		m_objSpeedLine.SetActiveRecursively(false);
	}
    // Disable the speed up function
    private void DisableSpeedUp()
    {
		if(m_bSpeedUpActive)
		{
			m_oPlayer.m_oControlSlide.InitSpeedData();
			if (m_objSpeedLine != null)
				m_objSpeedLine.SetActiveRecursively(false);
			StopAudio(EuAudioType.eu_acc);
			GameControlUI.Instance.InactivePingpongAnim();	
			
			m_oCameraFollow.CameraEffectToNormal();
			
			m_bSpeedUpActive = false;
		}
    }
    // Disable the speed down
    private void DisableSpeedDown()
    {
		if (m_bSpeedDownActive)
		{
			m_oPlayer.m_oControlSlide.InitSpeedData();
			m_objSpeedDown.SetActiveRecursively(false);
			m_oPlayer.SetCarrierState(true);
			m_bSpeedDownActive = false;
			
			StopAudio(EuAudioType.eu_debuff);
			
			GameControlUI.Instance.InactivePingpongAnim();
			m_oCameraFollow.CameraEffectToNormal();
		}
    }
    // Disable the shark effect
    private void DisableShark()
    {
		if (m_bSharkActive)
		{
			m_objShark.SetActiveRecursively(false);
			m_oPlayer.ActiveSharkSplatter(false);
			m_oPlayer.ActiveSplash(false);
			m_oPlayer.ActiveSprayParticle(false);
			
			m_oCameraFollow.DisableBlur();
			m_oPlayer.SetCurPlayAnim(EuAnimationType.anim_hypsokinesis);
			// Calls the Player's DelayShowVehicle by name after 0.3 s, giving the hypsokinesis
			// animation time to play.
			m_oPlayer.Invoke("DelayShowVehicle", 0.3f);
			
			m_oPlayer.m_oControlSlide.ChangeState(new NormalState());
			StopAudio(EuAudioType.eu_shark);
			
			m_oCameraFollow.m_bExistShark = false;
			m_bSharkActive = false;
			m_bActiveAutoSlide = false;
			m_oPlayer.ResetIlluminationShark();
			// set shield for 5 second to eye
			ActiveReviveShield();
		}
    }
    // Disable the reverse effect
    private void DisableReverse()
    {
		if (m_bReverseActive)
		{
			m_objReverse.SetActiveRecursively(false);
			StopAudio(EuAudioType.eu_debuff);
			m_bReverseActive = false;
			
			GameControlUI.Instance.InactiveReverseWidget();
		}
    }
    // Disable the magnet effect
    private void DisableMagnet()
    {
		if (m_bMagnetActive)
		{
			m_objMagnet.SetActiveRecursively(false);
			m_bMagnetActive = false;
			StopAudio(EuAudioType.eu_magnet);
		}
    }
    // Disable the double coin effect
    private void DisableDoubleCoin()
    {
		if ( m_bDoubleCoinActive)
		{
			// the UI in the GameControlUI each update, so just active the bool
			GameControlUI.Instance.InactivePingpongAnim();
			m_bDoubleCoinActive = false;
		}
    }
    // Disable the shield effect
    private void DisableShield()
    {
		if( m_bShieldActive)
		{
			m_objShield.SetActiveRecursively(false);
			m_bShieldActive = false;
			StopAudio(EuAudioType.eu_shield);
			m_oPlayer.ResetRolerBlink();
		}
    }
    // Clear the tool time data
    public void ClearToolTime()
    {
		// Flags are left set, so each effect still ends through its Disable method on the next
		// UpdateToolTime.
		fSpeedUpTime = -1;
	    fSpeedDownTime = -1;
	    fMagnetUsingTime = -1;
	    fDoubleCoinUsingTime = -1;
	    fSharkTime = -1;
	    fReverseTime = -1;
		fShieldTime = -1;
		fReviveShieldTime = -1;
		fAutoFlyTime = -1;
		if (SprayInk.m_oInstance != null)
		    SprayInk.m_oInstance.DisableScreenInk();
    }
    // Disable all the tool
    public void DisableAllProp()
    {
		// Unlike ClearToolTime, this ends the listed effects right away.
		DisableSpeedUp();
		DisableSpeedDown();
		DisableShark();
		DisableReverse();
		DisableMagnet();
		DisableDoubleCoin();
		DisableShield();
		
	    // disable the bucket effect
	    if (SprayInk.m_oInstance != null)
	        SprayInk.m_oInstance.DisableScreenInk();
		Player.GetInstance().DisableScreenSpray();
    }
	public void ActiveReviveShield()
	{
		fReviveShieldTime = 5f;
		m_bActiveReviveShield = true;
	}
	
    public void DealToolAutoFly()
    {
		// Like the shark, auto-fly expires every other timer before it starts.
		ClearToolTime();
		m_oPlayer.ActiveAutoFly();
		fAutoFlyTime = CommonData.TOOL_TIME_AUTO_FLY;
		m_bActiveAutoFly = true;
		m_bInitAutoFlyData = true;
		// ENABLE THE Glider
		if (m_objGlider != null)
		{
			m_objGlider.SetActiveRecursively(true);
			m_objGlider.animation.Play("GliderBeginAnim");
		}
		// The shield timer runs alongside auto-fly, so the player blinks for the whole flight.
		fShieldTime = CommonData.TOOL_TIME_AUTO_FLY;
		m_oCameraFollow.m_bExistGlider = true;
		PlayAudio(EuAudioType.eu_shark);
    }
	// delay play swimming animation
	private void DelayPlaySwimAnim()
	{
		m_oPlayer.SetCurPlayAnim(EuAnimationType.anim_swim);
	}
	
	private void DisableAutoFly()
	{
	    if(m_bActiveAutoFly)
	    {
	        if (m_objGlider != null)
	            m_objGlider.SetActiveRecursively(false);
	        // if arrive terminal, the hypsokinesis anim is too fast
			if (m_oPlayer.m_bArriveTerminal)
			{
				
			}
			else
			{
				m_oPlayer.SetCurPlayAnim(EuAnimationType.anim_hypsokinesis);
				m_oPlayer.Invoke("DelayShowVehicle", 0.3f);
			}
			m_oPlayer.m_oControlSlide.ChangeState(new NormalState());
			
			StopAudio(EuAudioType.eu_shark);
			
			m_oCameraFollow.m_bExistGlider = false;
			m_bActiveAutoFly = false;
			m_bInitAutoFlyData = false;
	        ActiveReviveShield();
	    }
	}
	public bool IsCouldUseTool()
	{
		// Other tools are usable only when both the auto-fly and shark timers are negative.
		return !(fAutoFlyTime >= 0 || fSharkTime >= 0);
	}
	public float GetBucketRemainTime()
	{
		if (SprayInk.m_oInstance != null)
		    return SprayInk.m_oInstance.GetInkTime();
		// Returns -1 when there is no SprayInk instance.
		return -1;
	}
}
