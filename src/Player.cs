using UnityEngine;

/// <summary>
/// The player: while the run is on it slides itself along PipeMgr's points, ticks the power-ups,
/// counts the run and drives the roler's animation and effects.
/// </summary>
public class Player : MonoBehaviour
{
	private static Player m_oInstance;
	// Coins picked closer together than this in seconds make a combo
	private const float COMBO_TIME = 1.0f;
	// Tilt past which the roler leans
	private const float LEAN_TILT = 0.1f;
	private const string BLINK_PROPERTY = "_Illumination";

	public CToolMgr m_oToolMgr;
	public CControlSlide m_oControlSlide;
	public Transform m_trsfrmRoler;
	public EuSlideState m_euSlideState = EuSlideState.eu_normal;
	public bool m_bArriveTerminal = false;
	public bool m_bRevive = false;
	public EuDieType m_euDieType;
	public int m_iDiamondsCount = 0;
	public int m_iUseAccTimes = 0;
	public int m_iUseMagnetTimes = 0;
	public int m_iUseShieldTimes = 0;
	public int m_iBlockObstacleCount = 0;

	private int m_iCoinCount = 0;
	private int m_iComboCount = 0;
	private int m_iMaxComboCount = 0;
	private float m_fLastCoinTime;
	// The side of the last lean, which the lean back undoes
	private bool m_bLeanLeft;
	// Tool times after the last tick: a refilled timer is a tool taken
	private float m_fMagnetTime;
	private float m_fShieldTime;

	private GameMgr m_oGameMgr;
	private PipeMgr m_oPipeMgr;
	private int m_iCurPipeIndex;
	private int m_iCurLayer;
	// Where the player is along the track, before the sideways offset
	private Vector3 m_vtPathPos;
	private Vector3 m_vtNextPoint;

	private RolerAnimation m_oRolerAnim;
	private NewJumpQTE m_oQTE;
	private MeshBlink m_oRolerBlink;
	private MeshBlink m_oSharkBlink;
	private SplatterMgr m_oSplatterMgr;
	private GameObject m_objSplash;
	private GameObject m_objSpray;
	private GameObject m_objSharkSplatter;

	public static Player GetInstance()
	{
		return m_oInstance;
	}

	public int CoinCount
	{
		get { return m_iCoinCount; }
	}

	public int MaxComboCount
	{
		get { return m_iMaxComboCount; }
	}

	void Awake()
	{
		m_oInstance = this;
		m_trsfrmRoler = transform;
		m_oGameMgr = GameMgr.Instance;
		m_oControlSlide = new CControlSlide();
		m_oToolMgr = new CToolMgr(this);
		m_oToolMgr.m_objSpeedLine = FindChildObject("SpeedLine");
		m_oToolMgr.m_objSpeedDown = FindChildObject("SpeedDown");
		m_oToolMgr.m_objMagnet = FindChildObject("Magnet");
		m_oToolMgr.m_objReverse = FindChildObject("Reverse");
		m_oToolMgr.m_objShark = FindChildObject("Shark");
		m_oToolMgr.m_objShield = FindChildObject("Shield");
		m_oToolMgr.m_objGlider = FindChildObject("Glider");

		m_oRolerAnim = GetComponentInChildren<RolerAnimation>();
		m_oRolerAnim.m_bCheckRotateAnim = true;
		m_oRolerBlink = new MeshBlink(m_oRolerAnim.m_oRenderRoler, BLINK_PROPERTY, 0f, 1f);
		m_oSharkBlink = new MeshBlink(m_oToolMgr.m_objShark.renderer, BLINK_PROPERTY, 0f, 1f);
		m_oQTE = new NewJumpQTE();

		m_oSplatterMgr = new SplatterMgr();
		m_objSplash = m_oGameMgr.CreateSplash();
		m_objSpray = m_oGameMgr.CreateSplash();
		m_objSharkSplatter = m_oGameMgr.CreateSharkSplatter();
	}

	void Start()
	{
		m_oRolerAnim.SetUsingRotateAnim();
		// The picked ornament and carrier from the scene's PrefabMgr; index 0 gives none. Nothing
		// here upgrades a carrier, so it is of the first level.
		GameObject objOrnament = PrefabMgr.GetInstance().GetOrnament(SelectUI.m_iSelectDecorationIndex);
		if (objOrnament != null)
			m_oRolerAnim.AddOrnamentToRoler(objOrnament, Vector3.zero, 1f, Vector3.zero);
		GameObject objCarrier = PrefabMgr.GetInstance().GetCarrier(SelectUI.m_iSelectCarrierIndex, 1);
		Transform trsPlace = m_oRolerAnim.m_objCarrier.transform;
		if (objCarrier != null)
		{
			objCarrier.transform.parent = trsPlace.parent;
			objCarrier.transform.localPosition = trsPlace.localPosition;
			objCarrier.transform.localRotation = trsPlace.localRotation;
		}
		Destroy(trsPlace.gameObject);
		m_oRolerAnim.m_objCarrier = objCarrier;
	}

	private GameObject FindChildObject(string name)
	{
		Transform trsChild = transform.FindChild(name);
		return trsChild == null ? null : trsChild.gameObject;
	}

	void Update()
	{
		if (m_oGameMgr.m_euGameState != EU_GAME_STATE.enum_game_state_running)
			return;

		if (m_oToolMgr.m_bMagnetActive && m_oToolMgr.fMagnetUsingTime > m_fMagnetTime)
			m_iUseMagnetTimes++;
		// A shark or glide also refills the shield time
		if (m_oToolMgr.m_bShieldActive && !m_oToolMgr.m_bSharkActive && !m_oToolMgr.m_bActiveAutoFly && m_oToolMgr.fShieldTime > m_fShieldTime)
			m_iUseShieldTimes++;
		m_oToolMgr.UpdateToolTime();
		m_fMagnetTime = m_oToolMgr.fMagnetUsingTime;
		m_fShieldTime = m_oToolMgr.fShieldTime;

		if (m_iComboCount > 0 && Time.time - m_fLastCoinTime > COMBO_TIME)
		{
			m_iComboCount = 0;
			GameControlUI.Instance.UpdateCombo(0);
		}

		switch (m_euSlideState)
		{
		case EuSlideState.eu_qte_nophysic:
			m_oQTE.UpdateQTE();
			break;
		case EuSlideState.eu_qte_exit:
			Land();
			break;
		default:
			Slide();
			break;
		}
	}

	// Moves along the track's points by the slide speed, steered sideways by tilt
	private void Slide()
	{
		if (m_bArriveTerminal)
			return;
		float fTilt = m_oToolMgr.m_bReverseActive ? -Input.acceleration.x : Input.acceleration.x;
		m_oControlSlide.UpdateSpeed(fTilt);
		m_oControlSlide.UpdateSide(fTilt);
		bool bNoVehicle = m_oRolerAnim.m_objCarrier == null || !m_oRolerAnim.m_objCarrier.active;
		if (Mathf.Abs(fTilt) > LEAN_TILT)
		{
			m_oRolerAnim.PlayRotateAnim(fTilt < 0, bNoVehicle);
			// A side refused while the other side's lean is locked leaves the lean as it was
			if (m_oRolerAnim.m_euAnimState == EuAnimationType.anim_to_left || m_oRolerAnim.m_euAnimState == EuAnimationType.anim_to_right)
				m_bLeanLeft = m_oRolerAnim.m_euAnimState == EuAnimationType.anim_to_left;
		}
		else
			m_oRolerAnim.PlayRotateBackAnim(m_bLeanLeft, bNoVehicle);

		float fMove = m_oControlSlide.Speed * Time.deltaTime;
		while (fMove > 0 && !m_bArriveTerminal)
		{
			Vector3 vtTo = m_vtNextPoint - m_vtPathPos;
			if (vtTo.magnitude > fMove)
			{
				m_vtPathPos += vtTo.normalized * fMove;
				break;
			}
			m_vtPathPos = m_vtNextPoint;
			fMove -= vtTo.magnitude;
			NextPoint();
		}
		transform.position = m_vtPathPos + m_oControlSlide.StandRight * m_oControlSlide.m_fSideOffset;
		transform.forward = m_oControlSlide.StandForward;
		rigidbody.velocity = m_oControlSlide.StandForward * m_oControlSlide.Speed;
	}

	// The next point of this pipe, else the nearest pipe of the next layer, else the track's end
	private void NextPoint()
	{
		if (m_oGameMgr.ExistNextPoint(m_iCurPipeIndex))
		{
			m_vtNextPoint = m_oGameMgr.GetNextPoint(m_iCurPipeIndex, m_iCurLayer, m_oToolMgr.m_bSharkActive);
			Vector3 vtRight;
			m_oControlSlide.StandForward = m_oGameMgr.GetCurStandDir(m_iCurPipeIndex, m_iCurLayer, out vtRight);
			m_oControlSlide.StandRight = vtRight;
			return;
		}
		int iLayer = m_iCurLayer + 1;
		if (!m_oPipeMgr.m_dictPipeIndexOfLayerData.ContainsKey(iLayer))
		{
			m_bArriveTerminal = true;
			rigidbody.velocity = Vector3.zero;
			m_objSplash.transform.position = transform.position;
			ActiveSplash(true);
			m_oGameMgr.PlayAudio(EuAudioType.eu_enter_water);
			m_oGameMgr.m_euGameState = EU_GAME_STATE.enum_game_state_end;
			UIMgr.Instance.ActiveEndUI();
			return;
		}
		int iPipe;
		NearestPipe(iLayer, out iPipe);
		EnterPipe(iPipe, iLayer);
		NextPoint();
	}

	private void EnterPipe(int pipeIndex, int layer)
	{
		m_iCurPipeIndex = pipeIndex;
		m_iCurLayer = layer;
		m_oGameMgr.ResetCurPipeSlidePointIndex(pipeIndex, layer);
		m_oGameMgr.CreateAndRecover(pipeIndex, m_oPipeMgr.GetCurPipeId(pipeIndex), layer);
	}

	private float NearestPipe(int layer, out int pipeIndex)
	{
		pipeIndex = -1;
		float fMin = float.MaxValue;
		foreach (int index in m_oPipeMgr.m_dictPipeIndexOfLayerData[layer].GetPipeIdList())
		{
			float fDis = (m_oGameMgr.GetNearestPointToRoler(index) - transform.position).sqrMagnitude;
			if (fDis < fMin)
			{
				fMin = fDis;
				pipeIndex = index;
			}
		}
		return fMin;
	}

	// After the jump the player lands on the nearest pipe, passing the layers it flew over
	private void Land()
	{
		int iPipe, iNextPipe;
		float fNextDis, fDis = NearestPipe(m_iCurLayer, out iPipe);
		m_iCurPipeIndex = iPipe;
		while (m_oPipeMgr.m_dictPipeIndexOfLayerData.ContainsKey(m_iCurLayer + 1)
			&& (fNextDis = NearestPipe(m_iCurLayer + 1, out iNextPipe)) < fDis)
		{
			fDis = fNextDis;
			EnterPipe(iNextPipe, m_iCurLayer + 1);
		}
		m_oGameMgr.ResetCurPipeSlidePointIndex(m_iCurPipeIndex, m_iCurLayer);
		m_vtPathPos = transform.position;
		m_euSlideState = EuSlideState.eu_normal;
		SetCurPlayAnim(EuAnimationType.anim_hypsokinesis);
		NextPoint();
	}

	// A jump path (children Point1..Point7) starts the jump QTE
	void OnTriggerEnter(Collider other)
	{
		if (m_euSlideState == EuSlideState.eu_normal && other.transform.FindChild("Point1") != null)
		{
			m_oQTE.InitPosSet(other.transform);
			m_oQTE.QTEBegin();
		}
	}

	// The tap on the HUD's QTE prompt
	public void QTEClick()
	{
		if (m_oQTE.QTEOperate())
			PlayCheer();
		else
			m_oRolerAnim.PlayTripAnim();
	}

	// Countdown before the run, and again on each revive: back on the track with no tool running
	public void ResetRolerData(PipeMgr pipeMgr)
	{
		bool bFirst = m_oPipeMgr == null;
		m_oPipeMgr = pipeMgr;
		m_oToolMgr.DisableAllProp();
		m_oToolMgr.ClearToolTime();
		m_oControlSlide.InitSpeedData();
		m_oControlSlide.ChangeState(new NormalState());
		m_euSlideState = EuSlideState.eu_normal;
		m_oRolerAnim.ResetAnimData();
		if (bFirst)
		{
			// The run starts in layer 0, whose props GameMgr made, with the run-up to the slide
			m_iCurLayer = 0;
			m_iCurPipeIndex = pipeMgr.m_dictPipeIndexOfLayerData[0].GetPipeIdList()[0];
			m_vtPathPos = transform.position;
			m_vtNextPoint = m_oGameMgr.GetBeginSlidePos();
			m_oControlSlide.StandForward = transform.forward;
			m_oControlSlide.StandRight = transform.right;
			return;
		}
		m_oToolMgr.ActiveReviveShield();
		m_oGameMgr.ResetCurPipeSlidePointIndex(m_iCurPipeIndex, m_iCurLayer);
		m_vtPathPos = m_oGameMgr.GetNearestPointToRoler(m_iCurPipeIndex);
		transform.position = m_vtPathPos;
		NextPoint();
	}

	// The life ends (an obstacle hit with no shield): the player stops and the run ends at the end screen
	public void Die(EuDieType euDieType)
	{
		if (m_oGameMgr.m_euGameState != EU_GAME_STATE.enum_game_state_running)
			return;
		m_euDieType = euDieType;
		rigidbody.velocity = Vector3.zero;
		m_oGameMgr.m_euGameState = EU_GAME_STATE.enum_game_state_end;
		UIMgr.Instance.ActiveEndUI();
	}

	public void SetQTEState(EuSlideState state)
	{
		m_euSlideState = state;
	}

	public void IncreaseCoin()
	{
		m_iCoinCount += m_oToolMgr.m_bDoubleCoinActive ? 2 : 1;
		m_iComboCount = Time.time - m_fLastCoinTime <= COMBO_TIME ? m_iComboCount + 1 : 1;
		m_fLastCoinTime = Time.time;
		m_iMaxComboCount = Mathf.Max(m_iMaxComboCount, m_iComboCount);
		GameControlUI.Instance.UpdateCombo(m_iComboCount);
	}

	public int GetScores()
	{
		return m_iCoinCount * 10 + m_iDiamondsCount * 100;
	}

	public Vector3 GetMagnetPos()
	{
		return m_oToolMgr.m_objMagnet.transform.position;
	}

	// A bucket is shrugged off while the last one's ink is still on the screen
	public bool IsDefendBucket()
	{
		return m_oToolMgr.GetBucketRemainTime() > 0;
	}

	// The buff itself follows the tool's flag (NormalState)
	public void SpeedUp()
	{
		m_iUseAccTimes++;
	}

	public void SpeedDown()
	{
	}

	public void ActiveShark()
	{
		m_oControlSlide.AutoSlide(CommonData.SHARK_SLIDE_SPEED);
		SetCarrierState(false);
		ActiveSharkSplatter(true);
		ActiveSprayParticle(true);
	}

	public void ActiveAutoFly()
	{
		m_oControlSlide.AutoSlide(CommonData.AUTO_FLY_SPEED);
	}

	public void ActiveCarrier()
	{
		SetCarrierState(true);
	}

	public void SetCarrierState(bool bShow)
	{
		if (m_oRolerAnim.m_objCarrier != null)
			m_oRolerAnim.m_objCarrier.SetActiveRecursively(bShow);
	}

	// Invoked 0.3 s after a shark or glide ends, unless another has begun
	public void DelayShowVehicle()
	{
		if (!m_oToolMgr.m_bSharkActive && !m_oToolMgr.m_bActiveAutoFly)
			SetCarrierState(true);
	}

	public void SetCurPlayAnim(EuAnimationType type)
	{
		m_oRolerAnim.SetCurPlayAnim(type);
	}

	public void SetCurPlayAnim(EuAnimationType type, float speed)
	{
		m_oRolerAnim.SetAnimSpeed(type, speed);
		m_oRolerAnim.SetCurPlayAnim(type);
	}

	public bool IsPlaySwimAnim()
	{
		return m_oRolerAnim.IsPlaySwimAnim();
	}

	public void PlayCheer()
	{
		m_oRolerAnim.PlayCheer();
	}

	public void BlinkWithRoler()
	{
		m_oRolerBlink.ShowBlinkEffect();
	}

	public void ResetRolerBlink()
	{
		m_oRolerBlink.ResetMeshValue(0f);
	}

	public void BlinkWithShark()
	{
		m_oSharkBlink.ShowBlinkEffect();
	}

	public void ResetIlluminationShark()
	{
		m_oSharkBlink.ResetMeshValue(0f);
	}

	public void SetSprayParticlePos()
	{
		m_objSpray.transform.position = transform.position + transform.forward * 2f;
	}

	public void SetSmokeParticlePos()
	{
		m_objSharkSplatter.transform.position = transform.position;
	}

	public void ActiveSharkSplatter(bool bActive)
	{
		m_objSharkSplatter.SetActiveRecursively(bActive);
	}

	public void ActiveSplash(bool bActive)
	{
		m_objSplash.SetActiveRecursively(bActive);
	}

	public void ActiveSprayParticle(bool bActive)
	{
		m_objSpray.SetActiveRecursively(bActive);
	}

	// The bucket's water running down the screen
	public void ActiveScreenSpray()
	{
		m_oSplatterMgr.ShowSplatter(Vector3.zero);
	}

	public void DisableScreenSpray()
	{
		m_oSplatterMgr.DisableSplatter();
	}
}
