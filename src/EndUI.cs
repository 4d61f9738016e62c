using UnityEngine;

/// <summary>
/// The end screen of a run: OK returns to level select, rate opens the rating prompt over it.
/// It shows the played level's three goals, each judged as it opens, and saves a normal run's
/// coins and diamonds.
/// </summary>
public class EndUI : UILogic {
	private static EndUI m_oInstance;

	GameObject m_objOK;

	public static EndUI Instance
	{
		get { return m_oInstance; }
	}

	void Awake()
	{
		m_oInstance = this;
		m_euUIType = EuUIType.enum_end_ui;
		m_oGameData = CGameDataMgr.Instance;
		m_objOK = transform.FindChild("BtnOK").gameObject;
		Init(m_objOK, 3400, true);
		Init(transform.FindChild("BtnRate").gameObject, 3401, true);

		if (GameMgr.g_euLevelType != EuLevelType.eu_endless_level) {
			ShowLevelTask(new LevelTaskMgr().GetLevelTaskInfo(SelectLevelUI.g_SelectLevelId - 1));
		}
		if (GameMgr.g_euLevelType == EuLevelType.eu_normal_level) {
			Player player = Player.GetInstance();
			m_oGameData.AddCoinCount(player.CoinCount);
			m_oGameData.AddDiamondCount(player.m_iDiamondsCount);
			PlayerPrefs.Save();
		}
	}

	// Goal i's text in "LabelTaskN", and "CompleteN" shown when it is met (N = i + 1)
	void ShowLevelTask(LevelTask task)
	{
		string[] arrDescribe = { task.GetTaskDescribe_1(), task.GetTaskDescribe_2(), task.GetTaskDescribe_3() };
		for (int i = 0; i < arrDescribe.Length; i++) {
			transform.FindChild("LabelTask" + (i + 1)).GetComponent<UILabel>().text = arrDescribe[i];
			transform.FindChild("Complete" + (i + 1)).gameObject.SetActiveRecursively(task.IsCompleteTask(i));
		}
	}

	void Start()
	{
		DelayShowTutorial();
	}

	/// <summary>
	/// On a tutorial run the finger points at OK half a second later.
	/// </summary>
	public void DelayShowTutorial()
	{
		if (!m_oGameData.IsFinishTutorial()) {
			Invoke("ShowTutorial", 0.5f);
		}
	}

	void ShowTutorial()
	{
		UIMgr.Instance.ActiveTutorialUI();
		TutorialUI.Instance.ActiveFinger(m_objOK.transform.localPosition, m_objOK.transform);
	}

	public override void OnBtnClick(BaseButton obj)
	{
		PlayAudio(EuAudioType.eu_button);
		if (UIMgr.Instance.m_euTopUI != m_euUIType) {
			return;
		}

		switch (obj.iSign) {
			case 3400:
				StartSceneGameMgr.g_euShowUIType = EuUIType.enum_select_level;
				ShiftSceneMgr.g_euToSceneType = EuToSceneType.eu_start_scene;
				Application.LoadLevel(CommonData.SHIFT_SCENE_NAME);
				break;
			case 3401:
				// The finger comes back when the prompt closes.
				CancelInvoke("ShowTutorial");
				if (null != TutorialUI.Instance) {
					TutorialUI.Instance.InactiveFinger();
				}
				UIMgr.Instance.ActiveRateUI();
				break;
		}
	}
}
