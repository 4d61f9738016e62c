using UnityEngine;

/// <summary>
/// Level select: "LevelN" children choose level N of 40 and go to the game through the shift
/// scene; the online reward button is driven by RewardInLine.
/// </summary>
public class SelectLevelUI : UILogic {

	/// <summary>
	/// The chosen level, 1-based.
	/// </summary>
	public static int g_SelectLevelId = 1;

	private static SelectLevelUI m_oInstance;

	RewardInLine m_oRewardInLine;
	GameObject m_objRewardInLineBtn;
	UISprite m_spriteRewardInLine;
	UILabel m_labelRewardInLine;

	public static SelectLevelUI Instance
	{
		get { return m_oInstance; }
	}

	void Awake()
	{
		m_oInstance = this;
		m_euUIType = EuUIType.enum_select_level;
		m_oGameData = CGameDataMgr.Instance;

		// Level signs are 4000 + level index0.
		foreach (Transform t in transform.GetComponentsInChildren<Transform>()) {
			if (t.name.StartsWith("Level")) {
				Init(t.gameObject, 4000 + ConvertType.ToInt(t.name.Substring(5)) - 1, true);
			}
		}

		Transform trsReward = transform.FindChild("BtnRewardInLine");
		m_objRewardInLineBtn = trsReward.gameObject;
		Init(m_objRewardInLineBtn, 4100, true);
		m_spriteRewardInLine = trsReward.FindChild("SpriteIcon").GetComponent<UISprite>();
		m_labelRewardInLine = trsReward.FindChild("LabelTime").GetComponent<UILabel>();

		// RewardInLine may hide the button at once, so the button is found first.
		m_oRewardInLine = new RewardInLine(m_oGameData);
		m_oRewardInLine.InitHint(trsReward.FindChild("SpriteHint").gameObject);
	}

	void Update()
	{
		m_labelRewardInLine.text = m_oRewardInLine.ShowRemainTime();
	}

	public void HideRewardInLineBtn()
	{
		m_objRewardInLineBtn.SetActiveRecursively(false);
	}

	public void SetRewardInlineIcon()
	{
		m_spriteRewardInLine.spriteName = CommonData.REWARD_INLINE_FULL_NAME;
	}

	public override void OnBtnClick(BaseButton obj)
	{
		PlayAudio(EuAudioType.eu_button);

		if (4100 == obj.iSign) {
			if (m_oRewardInLine.IsGainReward) {
				m_oRewardInLine.GainReward();
				m_spriteRewardInLine.spriteName = CommonData.REWARD_INLINE_EMPTY_NAME;
			}
			return;
		}

		UIMgr.Instance.SetSelectLevelData(obj.iSign - 4000);
		GameMgr.g_euLevelType = EuLevelType.eu_normal_level;
		ShiftSceneMgr.g_euToSceneType = EuToSceneType.eu_game_scene;
		Application.LoadLevel(CommonData.SHIFT_SCENE_NAME);
	}
}
