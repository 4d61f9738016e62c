/*
 * Runs a reward screen in the special level scene, in one of two modes chosen by the static
 * m_bShowPauseBtn before the scene loads. Awake finds child widgets by name, fills coin and gem
 * labels from the player, and hides the buttons of the other mode. Update maps the Android back
 * key to resume or to closing the small full-screen ad. OnBtnClick routes the three button signs,
 * and the back and quit paths save earnings first.
 */
using UnityEngine;


public class SpecialLevelUI : UILogic {

	/** @brief
	 *  \brief 这个变量在进入SpecialLevelScene前设置的
	 */
	public static bool m_bShowPauseBtn = false;
	
	/** @brief
	 *  \brief 暂停控制
	 */
	PauseControl m_oPauseControl = null;


	/** @brief
	 *  \brief 玩家
	 */
	Player m_oPlayer = null;


	// Use this for initialization
	void Awake() 
	{
        m_euUIType = EuUIType.enum_special_level_ui;

        // init obj
        m_oPlayer = Player.GetInstance();
        m_oGameData = CGameDataMgr.Instance;

        UILabel labelRes = null;
        UILabel labelCoins = null;
        UILabel labelGems = null;
        GameObject btnBack = null;
        GameObject btnQuit = null;
        GameObject btnResume = null;
        UISprite spriteIcon = null;
        GameObject goComplete = null;

        // GetComponentInChildren<Transform> returns this object's own transform, so the loop
        // visits only direct children; labelCoins, labelGems and labelRes are used below without a
        // null check, so those children must exist.
        Transform trsRoot = transform.GetComponentInChildren<Transform>();
        foreach (Transform child in trsRoot)
        {
            GameObject go = child.gameObject;
            switch (child.name)
            {
                case "BtnBack":
                    // The signs given to Init (3100, 3101, 3102) are the values OnBtnClick
                    // switches on, so the two lists must match.
                    Init(go, 3100, true);
                    btnBack = go;
                    break;
                case "BtnQuit":
                    Init(go, 3101, true);
                    btnQuit = go;
                    break;
                case "BtnResume":
                    Init(go, 3102, true);
                    btnResume = go;
                    break;
                case "LabelRes":
                    labelRes = child.GetComponent<UILabel>();
                    break;
                case "SpriteIcon":
                    spriteIcon = child.GetComponent<UISprite>();
                    break;
                case "Complete":
                    goComplete = go;
                    break;

                case "LabelCoins":
                    labelCoins = child.GetComponent<UILabel>();
                    break;

                case "LabelGems":
                    labelGems = child.GetComponent<UILabel>();
                    break;
            }
        }

        if (m_oGameData.IsGainDoubleCoinFlag() == true)
        {
            // The suffix is display only; SaveEarnings does the doubling, so 150 coins shown as
            // "150 X 2 " are saved as 300.
            labelCoins.text = string.Format("{0} X 2 ", m_oPlayer.CoinCount);
        }
        else
        {
            labelCoins.text = string.Format("{0}", m_oPlayer.CoinCount);
        }   

        labelGems.text = string.Format("{0}", m_oPlayer.m_iDiamondsCount);

        if (m_bShowPauseBtn == false)
        {
            // Completed mode keeps only the back button.
            labelRes.text = "TOTAL REWARD YOU GOT";
            InactiveUI(btnQuit);
            InactiveUI(btnResume);

            GameMgr.Instance.PlayAudio(EuAudioType.eu_success);

            Platform.ShowFullScreenSmall();
        }
        else
        {
            // Paused mode hides the Complete marker and the back button. PauseControl is created
            // only here, so quit and resume do nothing in completed mode.
            InactiveUI(goComplete);

            labelRes.text = "CURRENT REWARD YOU GOT";
            m_oPauseControl = new PauseControl();

            InactiveUI(btnBack);
        }

        Platform.ShowFeatureView();
	}


    void Update()
    {
        if (InputAndroidEscape() == true)
        {
            // In completed mode the back key never leaves the screen; it only closes the ad if it
            // is showing.
            if (m_bShowPauseBtn == true)
            {
                DealResume();
            }
            else
            {
                if (Platform.IsFullScreenSmallShowing() == true)
                {
                    Platform.HideFullScreenSmall();
                }
            }
        }
    }


    private void DealResume()
    {
        Platform.HideFeatureView();
        if (m_oPauseControl != null)
        {
            m_oPauseControl.DealResume(transform);
        }
    }


	public override void OnBtnClick(BaseButton obj)
	{
        GameMgr.Instance.PlayAudio(EuAudioType.eu_button);

        switch (obj.iSign)
        {
            case 3100:
                {
                    // back
                    StartSceneGameMgr.g_euShowUIType = EuUIType.enum_select_level;
                    ShiftSceneMgr.g_euToSceneType = EuToSceneType.eu_start_scene;
                    // Earnings are saved before the scene change.
                    SaveEarnings();

                    Platform.HideFeatureView();
                    Application.LoadLevel(CommonData.SHIFT_SCENE_NAME);

                    break;
                }
            case 3101:
                {
                    // Quit acts only in paused mode, where m_oPauseControl was created.
                    if (m_oPauseControl != null)
                    {
                        SaveEarnings();
                        Platform.HideFeatureView();
                        m_oPauseControl.DealQuit();
                    }
                    break;
                }
            case 3102:
                {
                    DealResume();
                    break;
                }
        }
	}

    private void SaveEarnings()
    {
        int coin = m_oPlayer.CoinCount;
        if (m_oGameData.IsGainDoubleCoinFlag() == true)
        {
            // The double-coin flag is read again here rather than parsed from the label.
            coin = coin * 2;
        }
        // Level types other than coin and gems save nothing.
        if (GameMgr.g_euLevelType == EuLevelType.eu_special_level_coin)
        {
            // auto save data
            CGameDataMgr.Instance.SaveExitSpecialLevelCoin(coin, m_oPlayer.m_iDiamondsCount);
        }
        else if (GameMgr.g_euLevelType == EuLevelType.eu_special_level_gems)
        {
            // auto save data
            CGameDataMgr.Instance.SaveExitSpecialLevelGems(coin, m_oPlayer.m_iDiamondsCount);
        }
    }
}
