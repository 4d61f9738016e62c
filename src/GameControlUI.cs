using UnityEngine;
using System.Collections;

/// <summary>
/// The game HUD: countdown, combo, power-up timers, debris progress and the effect prompts.
/// </summary>
public class GameControlUI : UILogic
{
	private static GameControlUI m_oInstance;

	private ComboMgr m_oComboMgr;
	private PropProgressMgr m_oPropProgressMgr;
	private DebrisRewardMgr m_oDebrisRewardMgr;

	private UILabel m_labCountDown;
	private UISprite m_spritePingpong;
	private GameObject m_objReverse;
	private GameObject m_objQTEClick;
	private GameObject m_objBallWarning;

	public static GameControlUI Instance
	{
		get { return m_oInstance; }
	}

	void Awake()
	{
		m_oInstance = this;
		// The HUD is the screen on top while the game runs.
		m_euUIType = EuUIType.enum_control_ui;
		UIMgr.Instance.m_euTopUI = m_euUIType;
		Transform trsCombo = transform.FindChild("Combo");
		m_oComboMgr = new ComboMgr(trsCombo.FindChild("Combo1").gameObject,
			trsCombo.FindChild("Combo2").gameObject, trsCombo.FindChild("Combo3").gameObject);

		GameObject objDebris = transform.FindChild("Debris").gameObject;
		m_oDebrisRewardMgr = new DebrisRewardMgr(objDebris);
		// Debris drops only in endless runs.
		objDebris.SetActiveRecursively(GameMgr.g_euLevelType == EuLevelType.eu_endless_level);

		m_labCountDown = transform.FindChild("LabCountDown").GetComponent<UILabel>();
		m_spritePingpong = transform.FindChild("SpritePingpong").GetComponent<UISprite>();
		m_objReverse = transform.FindChild("Reverse").gameObject;
		m_objQTEClick = transform.FindChild("QTEClick").gameObject;
		m_objBallWarning = transform.FindChild("BallWarning").gameObject;
		Init(m_objQTEClick, 0, false);

		m_labCountDown.gameObject.active = false;
		InactivePingpongAnim();
		InactiveReverseWidget();
		DisableQTEClick();
		InactiveBallWarning();
	}

	/// <summary>
	/// The player exists after GameMgr.Awake; the first countdown starts the first run.
	/// </summary>
	void Start()
	{
		m_oPropProgressMgr = new PropProgressMgr(Player.GetInstance().m_oToolMgr, transform.FindChild("PropIcon"));
		GameMgr.Instance.ResetRoler();
		CountDown();
	}

	void Update()
	{
		m_oComboMgr.UpdateState(Time.deltaTime);
		m_oPropProgressMgr.Update();
	}

	// The tools' flags each frame, after the tools are ticked: a tool that ends hides the shared
	// pulse, which then shows whichever of speed up, speed down and double coin still runs.
	void LateUpdate()
	{
		if (m_spritePingpong.gameObject.active)
			return;
		CToolMgr oToolMgr = Player.GetInstance().m_oToolMgr;
		if (oToolMgr.m_bSpeedUpActive)
			ActiveSpeedUpIcon();
		else if (oToolMgr.m_bSpeedDownActive)
			ActiveSpeedDownIcon();
		else if (oToolMgr.m_bDoubleCoinActive)
			ActiveDoubleCoinIcon();
	}

	public override void OnBtnClick(BaseButton obj)
	{
		Player.GetInstance().QTEClick();
	}

	public void CountDown()
	{
		StartCoroutine(DoCountDown());
	}

	// 3, 2, 1 a second apart; then the reset callbacks of a revive run and the run starts.
	IEnumerator DoCountDown()
	{
		m_labCountDown.gameObject.active = true;
		for (int i = 3; i > 0; i--)
		{
			m_labCountDown.text = i.ToString();
			GameSceneAudio.Instance.PlayAudio(EuAudioType.eu_countdown);
			yield return new WaitForSeconds(1.0f);
		}
		m_labCountDown.gameObject.active = false;
		GameSceneAudio.Instance.PlayAudio(EuAudioType.eu_countdown_go);
		GameMgr.Instance.ResetData();
		GameMgr.Instance.ResetGameState();
	}

	// The player's coins in a row; 0 when the row breaks.
	public void UpdateCombo(int count)
	{
		if (count == 0)
			m_oComboMgr.ResetComboState();
		else
			m_oComboMgr.UpdateCount(count);
	}

	public void UpdateDebris()
	{
		m_oDebrisRewardMgr.Update();
	}

	private void ActivePingpongAnim(string strSprite)
	{
		m_spritePingpong.spriteName = strSprite;
		m_spritePingpong.gameObject.SetActiveRecursively(true);
	}

	public void ActiveSpeedUpIcon()
	{
		ActivePingpongAnim("zhuangtai_jiashu");
	}

	public void ActiveSpeedDownIcon()
	{
		ActivePingpongAnim("zhuangtai_guike");
	}

	public void ActiveDoubleCoinIcon()
	{
		ActivePingpongAnim("zhuangtai_X2");
	}

	public void InactivePingpongAnim()
	{
		m_spritePingpong.gameObject.SetActiveRecursively(false);
	}

	public void ActiveReverseUI()
	{
		m_objReverse.SetActiveRecursively(true);
	}

	public void InactiveReverseWidget()
	{
		m_objReverse.SetActiveRecursively(false);
	}

	public void ShowQTEClick()
	{
		m_objQTEClick.SetActiveRecursively(true);
	}

	public void DisableQTEClick()
	{
		m_objQTEClick.SetActiveRecursively(false);
	}

	// The ball comes 2 seconds after its warning (BallTrigger).
	public void ActiveBallWarning()
	{
		m_objBallWarning.SetActiveRecursively(true);
		Invoke("InactiveBallWarning", 2.0f);
	}

	void InactiveBallWarning()
	{
		m_objBallWarning.SetActiveRecursively(false);
	}
}
