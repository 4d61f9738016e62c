/*
 * Tests that walk the menus and in-game screens. They build each UI from named child paths with
 * the UIPrefabs helpers and register scenes as callbacks that run when Application.LoadLevel names
 * them. Clicks and key presses are sent as messages or simulated input, and EngineHost.Run and
 * Step move time past each tween or delay. Most asserts read Top, the screen UIMgr holds as
 * topmost, after each action. Tutorial state, PlayerPrefs and the static selection fields are set
 * at the start of the tests that depend on them.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static UIPrefabs;

public class UITests : GameTest
{
    /// <summary>
    /// Looks the object up by name, so a clicked name must belong to only one live object.
    /// </summary>
    static void Click(string name) { GameObject.Find(name).SendMessage("OnClick"); }

    static string Text(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }

    /// <summary>
    /// One frame is stepped after the press so that the game's per-frame input check sees the key.
    /// </summary>
    static void Escape() { EngineHost.PressKey(KeyCode.Escape); EngineHost.Step(); }

    /// <summary>
    /// A null path adds the component to the prefab's root.
    /// </summary>
    static void SettingPrefab()
    {
        Add<SettingUI>(Prefab("UI/SettingUI", "BtnCredits", "BtnBack"), null);
    }

    static EuUIType Top { get { return UIMgr.Instance.m_euTopUI; } }

    [Fact]
    public void TitleScreenOpensFromTheStartSceneAndItsButtonsLeadOn()
    {
        string[] arrBtn = { "BtnStart", "BtnSet", "BtnMoregame", "BtnVRPlay" };
        UIPrefabs.Title();
        UIPrefabs.Tutorial();
        SettingPrefab();
        UIPrefabs.SelectLevel();
        EngineHost.RegisterScene("StartScene", () => new GameObject("StartSceneGameMgr").AddComponent<StartSceneGameMgr>());
        StartSceneGameMgr.g_euShowUIType = EuUIType.enum_first_ui;

        // First run: the buttons come at 1.4 s, the finger at 1.9 s; start steps the tutorial.
        Application.LoadLevel("StartScene");
        // At 1.3 s the buttons are not there yet. By 1.5 s they are, and the finger comes only
        // between 1.5 s and 2.0 s.
        EngineHost.Run(1.3f);
        Assert.Null(GameObject.Find("BtnStart"));
        EngineHost.Run(0.2f);
        foreach (string b in arrBtn) Assert.NotNull(GameObject.Find(b));
        Assert.Null(GameObject.Find("Finger"));
        EngineHost.Run(0.5f);
        Assert.NotNull(GameObject.Find("Finger"));
        Click("BtnStart");
        Assert.Equal(EuUIType.enum_select_level, Top);
        Assert.NotNull(SelectLevelUI.Instance);
        Assert.Null(GameObject.Find("Finger"));
        // Pressing start during the tutorial moves the saved step to the level-select pointer.
        Assert.Equal((int)EuTutorialTask.eu_select_level_ui_first_level_point, PlayerPrefs.GetInt(CommonData.TUTORIAL_STEP));

        // Tutorial done: the other buttons answer.
        CGameDataMgr.Instance.m_oTutorialControl.m_euCurTask = EuTutorialTask.eu_default;
        Application.LoadLevel("StartScene");
        EngineHost.Run(1.6f);
        // Pressing start holds its ping-pong scale, releasing it plays it again
        GameObject start = GameObject.Find("BtnStart");
        // The second TweenScale under the button is the one whose enabled flag follows pressing
        // and releasing.
        TweenScale ping = start.GetComponentsInChildren<TweenScale>()[1];
        start.SendMessage("OnPress", true);
        Assert.False(ping.enabled);
        start.SendMessage("OnPress", false);
        Assert.True(ping.enabled);
        Click("BtnMoregame");
        Assert.False(GameObject.Find("SpriteHint").GetComponent<UISprite>().enabled);
        Assert.True(CGameDataMgr.Instance.IsCompleteEnterOnceMoreGame());
        Click("BtnSet");
        Assert.Equal(EuUIType.enum_setting_ui, Top);
        // Settings records the title as the screen to return to, and Escape below goes back to it.
        Assert.Equal(EuUIType.enum_first_ui, SettingUI.Instance.BackUI);
        Escape();
        Assert.Equal(EuUIType.enum_first_ui, Top);
    }

    /// <summary>
    /// The same scene setup as the first test, without the settings prefab.
    /// </summary>
    static void LoadTitle()
    {
        UIPrefabs.Title();
        UIPrefabs.Tutorial();
        UIPrefabs.SelectLevel();
        EngineHost.RegisterScene("StartScene", () => new GameObject("StartSceneGameMgr").AddComponent<StartSceneGameMgr>());
        StartSceneGameMgr.g_euShowUIType = EuUIType.enum_first_ui;
        Application.LoadLevel("StartScene");
    }

    [Fact]
    public void ExitDialogAndVRHintCloseBackToTheTitleAndTheDialogQuits()
    {
        CGameDataMgr.Instance.m_oTutorialControl.m_euCurTask = EuTutorialTask.eu_default;
        LoadTitle();
        EngineHost.Run(1.6f);
        // On the title, Escape opens the exit dialog. Another Escape closes it, and Cancel closes
        // it too. Only the dialog's OK at the end quits.
        Escape();
        Assert.Equal(EuUIType.enum_exit_ui, Top);
        Escape();
        Assert.Equal(EuUIType.enum_first_ui, Top);
        Escape();
        Click("BtnCancel");
        Assert.Equal(EuUIType.enum_first_ui, Top);
        // Escape under the hint closes it and opens no exit dialog
        Click("BtnVRPlay");
        EngineHost.Step();
        Escape();
        Assert.Equal(EuUIType.enum_first_ui, Top);
        Click("BtnVRPlay");
        // OK on the VR hint only closes the hint. The check that follows shows that quitting comes
        // from the exit dialog alone.
        Click("BtnOK");
        Assert.Equal(EuUIType.enum_first_ui, Top);
        Assert.False(EngineHost.QuitCalled);
        Escape();
        Click("BtnOK");
        Assert.True(EngineHost.QuitCalled);
    }

    [Fact]
    public void FirstRunStartBeforeTheFingerOpensLevelSelect()
    {
        LoadTitle();
        // Start is pressed at 1.5 s, before the finger's 1.9 s. The finger stays away even after
        // time passes 1.9 s.
        EngineHost.Run(1.5f);
        Click("BtnStart");
        Assert.Equal(EuUIType.enum_select_level, Top);
        EngineHost.Run(0.5f);
        Assert.Null(GameObject.Find("Finger"));
    }

    [Fact]
    public void LaterLaunchStartLeavesTheSavedTutorialStep()
    {
        // With this step already saved, the finger shows by 2 s. Pressing start writes no
        // different step.
        PlayerPrefs.SetInt(CommonData.TUTORIAL_STEP, (int)EuTutorialTask.eu_select_level_ui_first_level_point);
        LoadTitle();
        EngineHost.Run(2f);
        Assert.NotNull(GameObject.Find("Finger"));
        Click("BtnStart");
        Assert.Equal(EuUIType.enum_select_level, Top);
        Assert.Null(GameObject.Find("Finger"));
        Assert.Equal((int)EuTutorialTask.eu_select_level_ui_first_level_point, PlayerPrefs.GetInt(CommonData.TUTORIAL_STEP));
    }

    [Fact]
    public void ChoosingALevelGoesThroughTheShiftSceneWhileTheLoadingUIFollows()
    {
        UIPrefabs.SelectLevel();
        UIPrefabs.Loading();
        bool bGame = false;
        EngineHost.RegisterScene("ShiftScene", () => new GameObject("ShiftSceneMgr").AddComponent<ShiftSceneMgr>());
        // The game scene callback only records that it was loaded, so the loading flow can be
        // timed frame by frame.
        EngineHost.RegisterScene("GameScene", () => bGame = true);
        ShiftSceneMgr.g_bVRMode = false;
        UIMgr.Instance.InitUIParent();
        UIMgr.Instance.ActiveSelectLevelUI();

        Click("Level14");
        // Level14 selects scene 1, level 3. In both tests the id equals scene × 10 + level + 1
        // (1×10+3+1 = 14 here, 2×10+4+1 = 25 at 469).
        Assert.Equal(1, SelectUI.m_iSelectSceneIndex);
        Assert.Equal(3, SelectUI.m_iSelectLevelIndex);
        Assert.Equal(14, SelectLevelUI.g_SelectLevelId);
        Assert.Equal(EuLevelType.eu_normal_level, GameMgr.g_euLevelType);
        Assert.Equal(EuUIType.enum_loading_ui, Top);

        // The load reports 0.3, 0.6, 0.9, then the game scene comes.
        Transform follow = GameObject.Find("Follow").transform;
        EngineHost.Step();
        EngineHost.Step();
        Assert.Equal(-40f, follow.localPosition.x, 3);
        EngineHost.Step();
        // One more report of 0.3 moves the marker 60 along x, from -40 to 20. The game scene is
        // still not loaded at that point.
        Assert.Equal(20f, follow.localPosition.x, 3);
        Assert.False(bGame);
        EngineHost.Step();
        Assert.True(bGame);
    }

    static GameObject MakeSelectUI()
    {
        // The button names are chosen to be unique across the three grids so Click can find each
        // one by name.
        GameObject go = Tree("SelectUI", "RolerScrollView/Grid/Button1", "RolerScrollView/Grid/Button2", "SceneScrollView/Grid/Button3", "LevelScrollView/Grid/Button5",
            "txtCarrier", "txtDecorate", "txtRoler", "txtLevelNum", "txtScene", "BtnStart", "BtnEndless");
        foreach (string s in new[] { "RolerScrollView/Grid/Button1", "RolerScrollView/Grid/Button2", "SceneScrollView/Grid/Button3", "LevelScrollView/Grid/Button5" })
            Add<UIDragScrollView>(go, s);
        foreach (string s in new[] { "txtCarrier", "txtDecorate", "txtRoler", "txtLevelNum", "txtScene" })
            Add<UILabel>(go, s);
        // SelectUI is added after its children and their components, so they are already there
        // when it sets itself up.
        go.AddComponent<SelectUI>();
        return go;
    }

    [Fact]
    public void DebugPickerSetsThePicksAndStartsTheGameAndTuningChangesTheSelectedValue()
    {
        List<EuLevelType> listLoads = new List<EuLevelType>();
        // Each load of the game scene records the level type in force, which shows which start
        // button led to it.
        EngineHost.RegisterScene("GameScene", () => listLoads.Add(GameMgr.g_euLevelType));
        // Resets the static picks, because the clicks below are checked against index values
        // counted from 0.
        SelectUI.m_iSelectRolerIndex = SelectUI.m_iSelectSceneIndex = SelectUI.m_iSelectLevelIndex = 0;
        SelectUI.m_iSelectCarrierIndex = SelectUI.m_iSelectDecorationIndex = 0;

        GameObject ui = MakeSelectUI();
        Click("Button2");
        Click("Button3");
        Click("Button5");
        // In these grids, ButtonN gives index N-1. The level label shows the 1-based number, so
        // level 4 reads "5".
        Assert.Equal(1, SelectUI.m_iSelectRolerIndex);
        Assert.Equal(2, SelectUI.m_iSelectSceneIndex);
        Assert.Equal(4, SelectUI.m_iSelectLevelIndex);
        Assert.Equal("girl", Text("txtRoler"));
        Assert.Equal("5", Text("txtLevelNum"));
        Click("BtnStart");
        Assert.Equal(25, SelectLevelUI.g_SelectLevelId);
        // A fresh picker is built for the endless button.
        MakeSelectUI();
        Click("BtnEndless");
        Assert.Equal(new[] { EuLevelType.eu_normal_level, EuLevelType.eu_endless_level }, listLoads);

        // Tuning: the labels show on enable; a chosen value steps with + and -.
        string[] arrLabel = { "LabelName", "LabelMinSpeed", "LabelNormalSpeed", "LabelMaxSpeed", "LabelTimeFactor",
            "LabelMinRotateAce", "LabelMaxRotateAce", "LabelRunAce", "LabelInitAce", "LabelDownForce" };
        List<string> listChild = new List<string>(arrLabel) { "BtnAdd", "BtnSub", "BtnStart", "BtnBack" };
        GameObject adjust = Tree("DataAdjust", listChild.ToArray());
        foreach (string s in arrLabel) Add<UILabel>(adjust, s);
        // Set before the component is added, so the label built on enable already reads 55.
        DataAdjust.iMaxSpeed = 55;
        adjust.AddComponent<DataAdjust>();
        UILabel label = GameObject.Find("LabelMaxSpeed").GetComponent<UILabel>();
        Assert.Equal("MaxSpeed:55", label.text);
        Click("LabelMaxSpeed");
        Assert.Equal(Color.red, label.color);
        // Clicking a label selects that value (it turns red). Plus and minus then change it by 1:
        // 55 +1 +1 -1 gives 56, and the label updates to match.
        Click("BtnAdd");
        Click("BtnAdd");
        Click("BtnSub");
        Assert.Equal(56, DataAdjust.iMaxSpeed);
        Assert.Equal("MaxSpeed:56", label.text);
    }

    [Fact]
    public void CreditsCloseWhenTheShrinkEndsAndHandBackToSettings()
    {
        SettingPrefab();
        GameObject credits = Prefab("UI/CreditsUI", "BtnOK");
        TweenScale ts = Add<TweenScale>(credits, null);
        // The credits grow from zero over 0.5 s. After OK, the screen stays open at 0.3 s and is
        // gone by 0.6 s, so closing waits for the shrink to finish.
        ts.from = Vector3.zero;
        ts.duration = 0.5f;
        Add<CreditsUI>(credits, null);
        UIMgr.Instance.InitUIParent();
        UIMgr.Instance.ActiveSettingUI();

        Click("BtnCredits");
        Assert.Equal(EuUIType.enum_credits_ui, Top);
        EngineHost.Run(0.6f);
        Click("BtnOK");
        EngineHost.Run(0.3f);
        Assert.NotNull(GameObject.Find("BtnOK"));
        Assert.Equal(EuUIType.enum_credits_ui, Top);
        EngineHost.Run(0.3f);
        Assert.Null(GameObject.Find("BtnOK"));
        // When credits close, Settings is the top screen again.
        Assert.Equal(EuUIType.enum_setting_ui, Top);
    }

    [Fact]
    public void RatePromptOverTheEndScreenClosesAndHandsBack()
    {
        // With no tutorial step saved, the end screen treats the run as a tutorial and points the
        // finger at OK.
        UIPrefabs.Tutorial();
        End();
        GameObject rate = Prefab("UI/RateUI", "BtnYes", "BtnNo");
        Add<TweenScale>(rate, null).duration = 0.2f;
        Add<RateUI>(rate, null);
        GameMgr.g_euLevelType = EuLevelType.eu_normal_level;
        UIMgr.Instance.SetSelectLevelData(0);
        Hud.Build();
        GameScene.Build();
        UIMgr.Instance.InitUIParent();
        UIMgr.Instance.ActiveEndUI();

        // A tutorial run: the finger points at OK, and comes back once the prompt has gone.
        EngineHost.Run(0.6f);
        Assert.NotNull(GameObject.Find("Finger"));
        Click("BtnRate");
        Assert.Equal(EuUIType.enum_rate_ui, Top);
        // The finger hides while the rate prompt is open.
        Assert.Null(GameObject.Find("Finger"));
        EngineHost.Run(0.3f);
        Click("BtnYes");
        EngineHost.Run(0.3f);
        Assert.Null(GameObject.Find("BtnYes"));
        // The prompt's 0.2 s tween has ended within 0.3 s of Yes, so the end screen is the top UI
        // again.
        Assert.Equal(EuUIType.enum_end_ui, Top);
        // The finger comes back within 0.6 s after the prompt closes.
        EngineHost.Run(0.6f);
        Assert.NotNull(GameObject.Find("Finger"));
    }

    /// <summary>
    /// Builds a shop panel of n items named item1..itemN under the grid. Each item gets a
    /// BoxCollider so it receives clicks, and an equipped-flag sprite.
    /// </summary>
    static void ShopPanel(string path, string grid, int n)
    {
        string[] arr = new string[n];
        for (int i = 0; i < n; i++) arr[i] = grid + "/item" + (i + 1) + "/SpriteEquippedFlag";
        GameObject p = Prefab(path, arr);
        for (int i = 0; i < n; i++)
        {
            Add<BoxCollider>(p, grid + "/item" + (i + 1));
            Add<UISprite>(p, arr[i]);
        }
    }

    [Fact]
    public void ShopCarouselShowsAndHighlightsTheCentredItemAndADragTurnsIt()
    {
        ShopPanel("UI/PanelRolersInShop", "GridRoler", 7);
        ShopPanel("UI/PanelCarriersInShop", "GridCarrier", 6);
        ShopPanel("UI/PanelOrnamentInShop", "GridOrnament", 7);
        // Roler index 1 is equipped, which is item2 and Model2 in the names below.
        UIRolerMgr.g_bSelectedRoler = true;
        UIRolerMgr.g_iSelectRolerIndex = 1;
        UIRolerMgr.g_bSelectedVehicle = UIRolerMgr.g_bSelectedOrnament = false;
        UIRolerMgr.g_iSelectVehicleIndex = UIRolerMgr.g_iSelectOrnamentIndex = 0;
        GameObject shop = Tree("Shop", "Roler/Model1", "Roler/Model2", "Roler/Model3", "Carrier", "Ornament", "DisplayParticle");
        shop.AddComponent<UIRolerMgr>();

        // Browsing starts at the equipped roler, which carries the flag.
        Transform grid = GameObject.Find("GridRoler").transform;
        Assert.NotNull(GameObject.Find("Model2"));
        Assert.Null(GameObject.Find("Model3"));
        Assert.True(grid.FindChild("item2/SpriteEquippedFlag").GetComponent<UISprite>().enabled);
        Assert.False(grid.FindChild("item3/SpriteEquippedFlag").GetComponent<UISprite>().enabled);

        grid.FindChild("item3").gameObject.SendMessage("OnClick");
        // Clicking item3 browses roler 2. It swaps the shown model to Model3 and scales the
        // centred item to 0.8, with its neighbour at 0.6. The equipped flag stays on item2, since
        // browsing does not equip.
        Assert.Equal(2, UIRolerMgr.Instance.CurSelectRoler);
        Assert.Null(GameObject.Find("Model2"));
        Assert.NotNull(GameObject.Find("Model3"));
        Assert.Equal(0.8f, grid.FindChild("item3").localScale.x, 3);
        Assert.Equal(0.6f, grid.FindChild("item2").localScale.x, 3);
        Assert.True(grid.FindChild("item2/SpriteEquippedFlag").GetComponent<UISprite>().enabled);

        // Half the drag, by frame time, in degrees.
        EngineHost.Step();
        shop.SendMessage("OnDrag", new Vector2(60f, 0f));
        // A 60 px drag to the right turns the Roler model by -0.5°, which reads as 359.5. The Step
        // before it gives the frame time that the turn is scaled by.
        Assert.Equal(359.5f, shop.transform.FindChild("Roler").localEulerAngles.y, 2);
    }

    // A special coin level with 3 coins (doubled: the flag is on) and 2 gems taken.
    static void SpecialLevel()
    {
        Hud.Build();
        GameScene.Build();
        // With the DoubleCoin flag set, the 3 coins taken here are worth 6 when saved.
        for (int i = 0; i < 3; i++) Player.GetInstance().IncreaseCoin();
        Player.GetInstance().m_iDiamondsCount = 2;
    }

    [Fact]
    public void SpecialLevelShowsItsRewardSavesItOnLeavingAndPausesThroughPauseControl()
    {
        // Marks the tutorial as done, so none of its prompts appear on these screens.
        PlayerPrefs.SetInt(CommonData.TUTORIAL_STEP, (int)EuTutorialTask.eu_default);
        PlayerPrefs.SetInt("DoubleCoin", 1);
        GameMgr.g_euLevelType = EuLevelType.eu_special_level_coin;
        UIMgr.Instance.SetSelectLevelData(1);
        GameObject ui = Prefab("UI/SpecialLevelUI", "BtnBack", "BtnQuit", "BtnResume", "LabelRes", "Complete", "LabelCoins", "LabelGems");
        foreach (string s in new[] { "LabelRes", "LabelCoins", "LabelGems" }) Add<UILabel>(ui, s);
        Add<SpecialLevelUI>(ui, null);
        int iShift = 0;
        EngineHost.RegisterScene("ShiftScene", () => iShift++);
        ShiftSceneMgr.g_bVRMode = false;
        SpecialLevel();
        GameMgr game = GameMgr.Instance;

        // Pause, resume, pause, quit.
        UIMgr.Instance.ActiveSpecialLevelUI(true);
        // Opening the screen mid-run pauses the game: the state becomes pause and time scale
        // becomes 0. Back is hidden in this mode.
        Assert.Equal(EU_GAME_STATE.enum_game_state_pause, game.m_euGameState);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("CURRENT REWARD YOU GOT", Text("LabelRes"));
        Assert.Null(GameObject.Find("BtnBack"));
        Click("BtnResume");
        // Resume returns the state to before, restores time scale 1 and gives the HUD back as the
        // top UI.
        Assert.Equal(EU_GAME_STATE.enum_game_state_before, game.m_euGameState);
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("BtnResume"));
        Assert.Equal(EuUIType.enum_control_ui, Top);
        UIMgr.Instance.ActiveSpecialLevelUI(true);
        // Quitting restores time scale, loads the shift scene and saves the reward: 3 coins × 2 =
        // 6, plus 2 gems.
        Click("BtnQuit");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, iShift);
        Assert.Equal(6, PlayerPrefs.GetInt("CoinCount"));
        Assert.Equal(2, PlayerPrefs.GetInt("DiamondCount"));

        // The run's end: the result, then back to level select.
        SpecialLevel();
        UIMgr.Instance.ActiveEndUI();
        Assert.Equal("TOTAL REWARD YOU GOT", Text("LabelRes"));
        // The label shows the coins and the doubling factor, 3 X 2, instead of the total.
        Assert.Equal("3 X 2 ", Text("LabelCoins"));
        Assert.Equal("2", Text("LabelGems"));
        Assert.Null(GameObject.Find("BtnQuit"));
        Click("BtnBack");
        Assert.Equal(2, iShift);
        // Back saves the reward again: 6 + 6 = 12. It also sets the start scene to open on level
        // select.
        Assert.Equal(12, PlayerPrefs.GetInt("CoinCount"));
        Assert.Equal(EuUIType.enum_select_level, StartSceneGameMgr.g_euShowUIType);
        Assert.Equal(EuToSceneType.eu_start_scene, ShiftSceneMgr.g_euToSceneType);
    }
}
