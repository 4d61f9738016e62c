/*
 * Plays normal levels through EngineHost with the HUD built and checks timing: the start
 * countdown, revives, energy refill, combo tiers, the shield and bucket effects, pulsing scripts
 * and coins flying to the counter. Sound cues are read from console text, which StartGame
 * redirects into this test's StringWriter and Dispose restores. Each check runs time forward with
 * EngineHost.Run, then reads GameMgr, Player, PlayerPrefs or HUD objects found by path under
 * GameControlUI.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest, IDisposable
{
    // The game's sound cues are logged: each test reads its own log
    TextWriter m_oldOut = Console.Out;
    StringWriter m_log = new StringWriter();

    /// <summary>
    /// xUnit disposes each test's own instance afterwards, so the next test's output stays off this
    /// writer.
    /// </summary>
    public void Dispose()
    {
        Console.SetOut(m_oldOut);
    }

    // A normal level with the HUD: the first Step opens the countdown.
    GameMgr StartGame(int iLevelIndex = 1)
    {
        Console.SetOut(m_log);
        PlayerPrefs.SetInt(CommonData.TUTORIAL_STEP, (int)EuTutorialTask.eu_default);
        CGameDataMgr.g_euPhoneConfig = EuPhoneConfiguration.eu_config_normal;
        GameMgr.g_euLevelType = EuLevelType.eu_normal_level;
        UIMgr.Instance.SetSelectLevelData(iLevelIndex);
        Hud.Build();
        GameMgr game = GameScene.Build();
        EngineHost.Step();
        return game;
    }

    static bool Active(string path)
    {
        // FindChild gives null for a missing path, so a wrong path throws NullReferenceException
        // rather than returning false.
        return GameControlUI.Instance.transform.FindChild(path).gameObject.active;
    }

    [Fact]
    public void RunStartsAfterTheCountdown()
    {
        GameMgr game = StartGame();
        Transform trsPlayer = Player.GetInstance().transform;
        Vector3 vtStart = trsPlayer.position;
        // At 2.9 s the countdown still shows 1 and the player is still; running starts between 2.9
        // s and 3.1 s.
        EngineHost.Run(2.9f);
        Assert.Equal(EU_GAME_STATE.enum_game_state_countdown, game.m_euGameState);
        Assert.Equal("1", GameControlUI.Instance.transform.FindChild("LabCountDown").GetComponent<UILabel>().text);
        Assert.Equal(vtStart, trsPlayer.position);

        EngineHost.Run(0.2f);
        Assert.Equal(EU_GAME_STATE.enum_game_state_running, game.m_euGameState);
        Assert.False(Active("LabCountDown"));
        Assert.Contains("Game audio: eu_countdown_go", m_log.ToString());
        EngineHost.Run(1f);
        // One running second gives a slide time of 1 to 1.2 s and over 5 units of travel in z.
        Assert.InRange(CalculateTime.GetInstance().GetSlideTime(), 1f, 1.2f);
        Assert.True(trsPlayer.position.z > vtStart.z + 5f);
    }

    [Fact]
    public void ReviveCountsDownAndRunsResetCallbacksOncePerRevive()
    {
        GameMgr game = StartGame();
        int iCalls = 0;
        // The null delegate must be tolerated, and the counter must not run at the first start,
        // only on revives.
        game.AddEventDelegate(() => iCalls++);
        game.AddEventDelegate(null);
        EngineHost.Run(3.1f);
        Assert.Equal(0, iCalls);

        for (int i = 1; i <= 2; i++)
        {
            // Each Revive returns to the countdown with its label shown; the callback runs once as
            // running resumes, so the count equals the number of revives.
            game.Revive();
            Assert.Equal(EU_GAME_STATE.enum_game_state_countdown, game.m_euGameState);
            Assert.True(Active("LabCountDown"));
            EngineHost.Run(3.1f);
            Assert.Equal(EU_GAME_STATE.enum_game_state_running, game.m_euGameState);
            Assert.Equal(i, iCalls);
        }
    }

    [Fact]
    public void EnergyRefillsByTimeInTheGameAndWhilePaused()
    {
        PlayerPrefs.SetInt("Energy", 3);
        GameMgr game = StartGame();
        // One energy per 300 s, in 0.5 s steps: 299 s leave 3, 301 s give 4.
        EngineHost.Run(299f, 0.5f);
        Assert.Equal(3, PlayerPrefs.GetInt("Energy"));
        EngineHost.Run(2f, 0.5f);
        Assert.Equal(4, PlayerPrefs.GetInt("Energy"));
        // Paused, game time stands; recovery runs every frame by real time, one energy per 300 s, up to 5
        game.m_euGameState = EU_GAME_STATE.enum_game_state_pause;
        Time.timeScale = 0f;
        // With timeScale 0 the clock reaches 591 s, short of the 600 s mark; 20 s more reach 611
        // and give 5; 400 s more stay at the cap of 5.
        EngineHost.Run(290f, 0.5f);
        Assert.Equal(4, PlayerPrefs.GetInt("Energy"));
        EngineHost.Run(20f, 0.5f);
        Assert.Equal(5, PlayerPrefs.GetInt("Energy"));
        EngineHost.Run(400f, 0.5f);
        Assert.Equal(5, PlayerPrefs.GetInt("Energy"));
    }

    [Fact]
    public void ComboMovesThroughItsTiersWithTheirVoices()
    {
        StartGame();
        EngineHost.Run(3.1f);
        Player player = Player.GetInstance();
        // Thirty coins stay in tier 1, shown as x 30 in italic tags, with no combo voice.
        for (int i = 0; i < 30; i++) player.IncreaseCoin();
        Assert.True(Active("Combo/Combo1"));
        Assert.Equal("[i]x 30[/i]", GameControlUI.Instance.transform.FindChild("Combo/Combo1/LabCombo").GetComponent<UILabel>().text);
        Assert.DoesNotContain("eu_combo", m_log.ToString());

        // The 31st coin moves to tier 2 with its voice; by 51 coins tier 3 and its voice are on.
        player.IncreaseCoin();
        Assert.False(Active("Combo/Combo1"));
        Assert.True(Active("Combo/Combo2"));
        Assert.Contains("Game audio: eu_combo_2", m_log.ToString());

        for (int i = 0; i < 20; i++) player.IncreaseCoin();
        Assert.True(Active("Combo/Combo3"));
        Assert.Contains("Game audio: eu_combo_3", m_log.ToString());
        // The top tier's fire steps a frame every 0.1 s
        UISprite fire = GameControlUI.Instance.transform.FindChild("Combo/Combo3").GetComponent<UISprite>();
        EngineHost.Run(0.25f);
        Assert.Equal("combo3", fire.spriteName);

        // The row breaks a second after the last coin
        EngineHost.Run(1f);
        Assert.False(Active("Combo/Combo3"));
        // 51, the longest row, is kept after the row ends.
        Assert.Equal(51, player.MaxComboCount);
    }

    [Fact]
    public void ShieldBlinksTheRolerAndStopsWithIt()
    {
        // A long level, so the run outlasts the shield
        StartGame(9);
        EngineHost.Run(3.1f);
        Player player = Player.GetInstance();
        Material mat = player.transform.FindChild("Roler").renderer.material;
        // Dealt directly; the blink raises _Illumination to 0.4–0.5 at 0.25 s and 0.5–0.6 at 0.75
        // s, and leaves 0 once 8 s more have run the shield out.
        player.m_oToolMgr.DealToolShield();
        EngineHost.Run(0.25f);
        Assert.InRange(mat.GetFloat("_Illumination"), 0.4f, 0.5f);
        EngineHost.Run(0.5f);
        Assert.InRange(mat.GetFloat("_Illumination"), 0.5f, 0.6f);
        EngineHost.Run(8f);
        Assert.Equal(0f, mat.GetFloat("_Illumination"));
    }

    [Fact]
    public void BucketSplattersTheScreenUntilTheWaterRunsOff()
    {
        GameMgr game = StartGame();
        EngineHost.Run(3.1f);
        // Reset so the scale read later is the one the bucket set.
        GUI.matrix = Matrix4x4.identity;
        Player.GetInstance().m_oToolMgr.DealTool(EuProp.eu_prop_bucket);
        GameObject water = game.transform.FindChild("Watermark(Clone)").gameObject;
        UISprite ink = SprayInk.m_oInstance.GetComponent<UISprite>();
        Assert.True(water.active);
        Assert.True(ink.enabled);
        EngineHost.Run(2.5f);
        // 2.5 s in, the ink is about half drawn, checked to one decimal, and the GUI is scaled by
        // Screen.height / 800.
        Assert.Equal(0.5f, ink.fillAmount, 1);
        Assert.Equal(Screen.height / 800f, GUI.matrix[1, 1]);
        // 8 s more and both are off, with the debuff sound stopped.
        EngineHost.Run(8f);
        Assert.False(water.active);
        Assert.False(ink.enabled);
        Assert.Contains("Game audio stop: eu_debuff", m_log.ToString());
    }

    [Fact]
    public void PulseScriptsScaleBackAndForthAndWidgetsFitTheScreen()
    {
        // Runs without StartGame: no level, and the console is not redirected.
        CGameDataMgr.g_euPhoneConfig = EuPhoneConfiguration.eu_config_normal;
        ShiftSceneMgr.g_bVRMode = false;
        // The camera is 10 units back on -z, so facing it means forward.z is -1.
        new GameObject("Camera", typeof(Camera)).transform.position = new Vector3(0f, 0f, -10f);
        Transform light = new GameObject("Light", typeof(ToolLightRotate)).transform;
        Transform glider = new GameObject("Glider", typeof(GliderPianRotate)).transform;
        Transform widget = new GameObject("Widget", typeof(MyWidgetScale)).transform;
        // Expected as soon as the component is added: 1920/1080/0.6 ≈ 2.963, to three decimals.
        Assert.Equal(1920f / 1080f / 0.6f, widget.localScale.x, 3);
        EngineHost.Run(1f);
        // After 1 s the light pulses at 3 and the glider at 2; 0.5 s later both are back to 2 and
        // 1.5.
        Assert.Equal(3f, light.localScale.x, 2);
        Assert.Equal(2f, glider.localScale.x, 2);
        Assert.Equal(-1f, light.forward.z, 3);
        // Facing the camera, the glow keeps the roll of a radian a second
        Assert.InRange(Vector3.Angle(light.up, Vector3.up), 50f, 65f);
        EngineHost.Run(0.5f);
        Assert.Equal(2f, light.localScale.x, 1);
        Assert.Equal(1.5f, glider.localScale.x, 1);
    }

    [Fact]
    public void RewardCoinsFlyToTheCounterAndCountForThePlayer()
    {
        StartGame();
        EngineHost.Run(3.1f);
        RewardCoinFlyAnimControl fly = new GameObject("RewardCoin").AddComponent<RewardCoinFlyAnimControl>();
        fly.m_trsTo = new GameObject("To").transform;
        fly.m_trsTo.position = new Vector3(5f, 5f, 0f);
        fly.m_arrFrom = new[] { new GameObject("From0").transform, new GameObject("From1").transform };
        fly.m_arrCoinAnim = new CoinAnim[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject coin = new GameObject("Coin" + i, typeof(UISprite));
            // Deactivated first so the curve is set before activation, when RefreshLive wakes the
            // object's Behaviours.
            coin.active = false;
            fly.m_arrCoinAnim[i] = coin.AddComponent<CoinAnim>();
            fly.m_arrCoinAnim[i].m_oAnimationCurve = new AnimationCurve();
            coin.active = true;
        }
        // One frame lets the new components start before the coin count is read.
        EngineHost.Step();
        int iCoins = Player.GetInstance().CoinCount;
        // Over 1 s each coin flies from its start to m_trsTo; by 1.5 s each has added one coin, is
        // hidden and sits exactly at the target.
        fly.PlayCoinFlyAnim(1f);
        EngineHost.Run(1.5f);
        Assert.Equal(iCoins + 2, Player.GetInstance().CoinCount);
        foreach (CoinAnim coin in fly.m_arrCoinAnim)
        {
            Assert.False(coin.gameObject.active);
            Assert.Equal(fly.m_trsTo.position, coin.transform.position);
        }
    }
}
