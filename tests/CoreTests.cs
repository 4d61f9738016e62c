/*
 * Checks game rules on objects built and stepped through EngineHost: level goals judged from a
 * timed run, the sub-tutorial's stepping, the timed in-line reward on level select, and the
 * endless mode's debris tiers. Progress is kept in PlayerPrefs, and several checks read it back
 * through a fresh CGameDataMgr instead of the object that wrote it.
 */
using UnityEngine;
using Xunit;

public class CoreTests : GameTest
{
    /// <summary>
    /// The parent setter keeps world placement, so the child stays where it was made; the names are
    /// the ones the tested code is expected to find.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    [Fact]
    public void LevelGoals_LoadedFromLeveldata_JudgedFromTheRun()
    {
        // Index 2 gives the third level: id 3, third level of scene 1. Descriptions carry
        // bracketed hex colour tags, each closed by [-].
        LevelTask task = new LevelTaskMgr().GetLevelTaskInfo(2);
        Assert.Equal(3, task.m_iLevelId);
        Assert.Equal(1, task.m_iSceneId);
        Assert.Equal(3, task.m_iLevelNumInScene);
        Assert.Equal("[27CEF0]Finish level in [-][ff8000]02:00[-]", task.GetTaskDescribe_2());
        Assert.Equal("[27CEF0]Achieve [-][ff8000]100 coins[-]", task.GetTaskDescribe_3());

        PlayerPrefs.SetInt(CommonData.TUTORIAL_STEP, (int)EuTutorialTask.eu_default);
        GameMgr.g_euLevelType = EuLevelType.eu_normal_level;
        UIMgr.Instance.SetSelectLevelData(2);
        GameScene.Build();
        Player player = Player.GetInstance();
        // The clock restarts just before the run, so 120 one-second steps land exactly on goal 1's
        // 02:00 limit.
        CalculateTime.GetInstance().ResetBeginTime();
        EngineHost.Run(120f, 1f);
        // At 120 s: not at the terminal, so goal 0 fails; 120 s still counts as within 02:00; no
        // coins, so the 100-coin goal 2 fails.
        Assert.False(task.IsCompleteTask(0));
        Assert.True(task.IsCompleteTask(1));
        Assert.False(task.IsCompleteTask(2));
        // At 121 s the terminal meets goal 0, but the run is past 02:00, so goal 1 turns false.
        player.m_bArriveTerminal = true;
        EngineHost.Run(1f, 1f);
        Assert.True(task.IsCompleteTask(0));
        Assert.False(task.IsCompleteTask(1));

        // Goal 0 asks for roler 2, goal 1 for ornament 7, goal 2 for a use count of 1.
        LevelTask gear = new LevelTask(1, 1, 1, "city", "Level 1", EuTaskType.eu_task_use_roler, 2,
            EuTaskType.eu_task_finish_level_with_ornament, 7, EuTaskType.eu_task_use_acc, 1);
        // Selection index 1 is expected to meet the roler-2 goal, ornament index 0 not to meet
        // ornament 7, and one recorded use to meet goal 2.
        UIRolerMgr.g_iSelectRolerIndex = 1;
        UIRolerMgr.g_iSelectOrnamentIndex = 0;
        player.m_iUseAccTimes = 1;
        Assert.True(gear.IsCompleteTask(0));
        Assert.False(gear.IsCompleteTask(1));
        Assert.True(gear.IsCompleteTask(2));
        Assert.Equal("[27CEF0]Finish level by [-][ff8000]Bobo[-]", gear.GetTaskDescribe_1());
        Assert.Equal("[27CEF0]Finish level with [-][ff8000]Afro-hair[-]", gear.GetTaskDescribe_2());
    }

    [Fact]
    public void SubTutorial_StepsOncePerFlag()
    {
        SelectLevelUI.g_SelectLevelId = 1;
        PlayerPrefs.SetInt(CommonData.TUTORIAL_STEP, (int)EuTutorialTask.eu_default);
        SubTutorial sub = SubTutorial.Instance;
        // With no flag set, the first call still moves from the default step to eu_to_leftrotate.
        sub.SetNextStepTask();
        Assert.Equal(EuTutorialTask.eu_to_leftrotate, sub.m_euNextGuide);
        // The flag is not counted: two enables then two steps advance one guide only.
        sub.EnableSetNextFlag();
        sub.EnableSetNextFlag();
        sub.SetNextStepTask();
        sub.SetNextStepTask();
        Assert.Equal(EuTutorialTask.eu_to_rightrotate, sub.m_euNextGuide);
    }

    [Fact]
    public void RewardInLine_CountsDown_GainsCoins_CarriesOver_AndResetsEachDay()
    {
        UIPrefabs.SelectLevel();
        UIMgr.Instance.InitUIParent();
        UIMgr.Instance.ActiveSelectLevelUI();
        GameObject btn = GameObject.Find("BtnRewardInLine");
        UISprite icon = GameObject.Find("SpriteIcon").GetComponent<UISprite>();
        UILabel time = GameObject.Find("LabelTime").GetComponent<UILabel>();
        GameObject hint = btn.transform.FindChild("SpriteHint").gameObject;
        // 100 s at 1 s steps: 03:20 is 200 s left of a 300 s step, and the 100 s passed is already
        // stored.
        EngineHost.Run(100f, 1f);
        Assert.Equal("03:20", time.text);
        Assert.Equal(100f, new CGameDataMgr().PassTimeStep);
        Assert.False(hint.activeSelf);
        // Before its step has run a click pays nothing
        btn.SendMessage("OnClick");
        Assert.Equal(0, PlayerPrefs.GetInt("CoinCount"));

        // 301 s in all passes the 300 s step: hint shown, icon full, and the label shows the
        // payout of 50 instead of a time.
        EngineHost.Run(201f, 1f);
        Assert.True(hint.activeSelf);
        Assert.Equal(CommonData.REWARD_INLINE_FULL_NAME, icon.spriteName);
        Assert.Equal("50", time.text);
        btn.SendMessage("OnClick");
        Assert.Equal(50, PlayerPrefs.GetInt("CoinCount"));
        Assert.Equal(CommonData.REWARD_INLINE_EMPTY_NAME, icon.spriteName);
        Assert.False(hint.activeSelf);
        // The next step starts at once: 60 s later 04:00, 240 s of another 300 s step, remain.
        EngineHost.Run(60f, 1f);
        Assert.Equal("04:00", time.text);

        CGameDataMgr data = new CGameDataMgr();
        Assert.Equal(1, data.TodayRewardInlineGainStep);
        Assert.Equal(60f, data.PassTimeStep);
        // Every step of the day taken: the button is gone; a new day starts again
        data.TodayRewardInlineGainStep = 5;
        UIMgr.Instance.ActiveSelectLevelUI();
        Assert.Null(GameObject.Find("BtnRewardInLine"));
        // An old day stamp makes the next manager start the day over, with no step gained and no
        // time passed.
        PlayerPrefs.SetString("RewardInlineDay", "20000101");
        data = new CGameDataMgr();
        Assert.Equal(0, data.TodayRewardInlineGainStep);
        Assert.Equal(0f, data.PassTimeStep);
    }

    [Fact]
    public void EndlessRewards_DebrisCountsToNextTier_EachTierGrantedOnce()
    {
        // Builds by hand the widget DebrisRewardMgr gets, with the child names and components it
        // is expected to fill.
        GameObject widget = new GameObject("Debris");
        UILabel progress = Child(widget, "LabelProgress").AddComponent<UILabel>();
        UISprite bar = Child(widget, "SpriteProgress").AddComponent<UISprite>();
        GameObject reward = Child(widget, "rewardIcon");
        reward.AddComponent<UISprite>();
        UILabel count = Child(reward, "Label").AddComponent<UILabel>();
        Child(widget, "SpriteLeftIcon").AddComponent<TweenScale>();
        DebrisRewardMgr debris = new DebrisRewardMgr(widget);
        // Each Update is expected to add one debris: five give 5 of the first tier's 10, a
        // half-full bar, and that tier pays x200.
        for (int i = 0; i < 5; i++) debris.Update();
        Assert.Equal("5/10", progress.text);
        Assert.Equal(0.5f, bar.fillAmount);
        Assert.Equal("x200", count.text);

        GameObject item = new GameObject("EndlessItem");
        GameObject background = Child(item, "background");
        GameObject[] arrPart = { Child(background, "icon"), Child(background, "flag"), Child(background, "LabelReward"), Child(item, "LabelCondition") };
        EngineHost.RegisterPrefab("UI/EndlessItem", item);
        background.AddComponent<TweenScale>();
        arrPart[0].AddComponent<UISprite>();
        arrPart[1].AddComponent<UISprite>();
        arrPart[2].AddComponent<UILabel>();
        arrPart[3].AddComponent<UILabel>();
        GameObject panel = new GameObject("EndlessUI");
        UILogic logic = panel.AddComponent<UILogic>();
        EndlessModeRewardItem rewards = new EndlessModeRewardItem();
        rewards.CreateItem(panel.AddComponent<UIScrollView>(), Child(panel, "Grid").AddComponent<UIGrid>(), logic);

        // Tier 0 can't be taken at 5 debris; at 10 it pays its 200 coins once and refuses a second
        // claim.
        Assert.False(rewards.SetGainFlag(0, logic));
        for (int i = 0; i < 5; i++) debris.Update();
        Assert.True(rewards.SetGainFlag(0, logic));
        Assert.False(rewards.SetGainFlag(0, logic));
        Assert.Equal(200, PlayerPrefs.GetInt("CoinCount"));
        // UpdateData moves the widget on to the next tier, 10 of 20.
        debris.UpdateData();
        Assert.Equal("10/20", progress.text);

        CGameDataMgr data = CGameDataMgr.Instance;
        // 80 debris covers tiers 1 to 4 at once: 10 diamonds, ornament 3 at level 1, roler 5
        // unlocked; tier 4 then refuses a repeat.
        data.DebrisCount = 80;
        for (int i = 1; i < 5; i++) Assert.True(rewards.SetGainFlag(i, logic));
        Assert.Equal(10, PlayerPrefs.GetInt("DiamondCount"));
        Assert.Equal(1, data.GetOrnamentLevel(3));
        Assert.True(data.IsRolerUnlock(5));
        Assert.False(rewards.SetGainFlag(4, logic));
    }
}
