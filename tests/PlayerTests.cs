/*
 * Runs xunit facts on the player's run over a straight track that the facts build themselves.
 * BuildRun sets the static selections and builds the HUD, the scene and the track. StartRun also
 * advances the engine past the countdown. Place and Take stand in for the physics contact: Take
 * sends OnTriggerEnter with the player's collider to a freshly made pickup. Each fact then
 * advances simulated time with EngineHost.Step and Run, and checks the player, its tool manager,
 * the slide control, the camera, the HUD children and the end screen through their shared
 * singleton instances.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
    /// <summary>
    /// The player's collider, sent as the "other" argument of OnTriggerEnter so that pickups and
    /// obstacles react as if the player touched them.
    /// </summary>
    static Collider Body { get { return Player.GetInstance().collider; } }
    /// <summary>
    /// Finds a HUD element by its path under the GameControlUI instance, for example
    /// "Debris/LabelProgress".
    /// </summary>
    static Transform HudChild(string name) { return GameControlUI.Instance.transform.FindChild(name); }

    /// <summary>
    /// A game on a known straight track: after the run-up from z -37 to 0 pieces 20 long from z 10
    /// (3 of them: to 70), slide points 3 high; the run starts after the 3 s countdown.
    /// </summary>
    static Player BuildRun(int iPieceCount = 3)
    {
        PlayerPrefs.SetInt(CommonData.TUTORIAL_STEP, (int)EuTutorialTask.eu_default);
        GameMgr.g_euLevelType = EuLevelType.eu_endless_level;
        CGameDataMgr.g_euPhoneConfig = EuPhoneConfiguration.eu_config_smallphone;
        SelectLevelUI.g_SelectLevelId = 2;
        SelectUI.m_iSelectRolerIndex = 0;
        SelectUI.m_iSelectCarrierIndex = 1;
        Hud.Build();
        GameMgr game = GameScene.Build();
        GameMgr.g_euSceneType = EuSceneType.eu_scene_city;
        // The array has one more slot than there are pieces: index 0 stays 0 and indexes 1 to
        // iPieceCount hold 1, so 3 pieces give {0,1,1,1}. The same array feeds both the tool
        // allocation and the PipeMgr.
        int[] arrId = new int[iPieceCount + 1];
        for (int i = 1; i <= iPieceCount; i++)
        {
            arrId[i] = 1;
        }
        // Destroying the productor before calling Instance keeps AllocationTool from working on a
        // productor left over from an earlier fact.
        ToolProductor.Destroy();
        ToolProductor.Instance.AllocationTool(arrId, 1);
        game.m_oPipeMgr = new PipeMgr(0, arrId, EuSceneType.eu_scene_city);
        // Puts the player at the start of the run-up, 37 units before the track's origin.
        Player.GetInstance().transform.position = new Vector3(0f, 0f, -37f);
        return Player.GetInstance();
    }

    /// <summary>
    /// Running 3.1 s covers the 3 s countdown with 0.1 s to spare, so the callers begin with the
    /// run already moving.
    /// </summary>
    static Player StartRun(int iPieceCount = 3)
    {
        BuildRun(iPieceCount);
        EngineHost.Run(3.1f);
        return Player.GetInstance();
    }

    /// <summary>
    /// The single Step gives the new component one frame to start. OnBecameVisible is then sent by
    /// hand, and the object is returned so the callers can check whether it was deactivated.
    /// </summary>
    static GameObject Place<T>(Vector3 pos) where T : Component
    {
        GameObject obj = new GameObject(typeof(T).Name);
        obj.transform.position = pos;
        obj.AddComponent<T>();
        EngineHost.Step();
        obj.SendMessage("OnBecameVisible");
        return obj;
    }

    /// <summary>
    /// Simulates the player touching the pickup by sending OnTriggerEnter with Body.
    /// </summary>
    static GameObject Take<T>(Vector3 pos) where T : Component
    {
        GameObject obj = Place<T>(pos);
        obj.SendMessage("OnTriggerEnter", Body);
        return obj;
    }

    /// <summary>
    /// Takes the pickup at the player's current position, so the contact happens wherever the run
    /// has got to.
    /// </summary>
    static GameObject Take<T>() where T : Component
    {
        return Take<T>(Player.GetInstance().transform.position);
    }

    /// <summary>
    /// The world distance from the camera to the player. The facts read about sqrt(73) ≈ 8.54 as
    /// the resting value, more than 10.5 as backed off and less than 7 as drawn in.
    /// </summary>
    static float CameraDistance()
    {
        return (CameraFollow.GetInstance().transform.position - Player.GetInstance().transform.position).magnitude;
    }

    /// <summary>
    /// The screen-space distance from the coin to the HUD coin target. It shrinks frame by frame
    /// while the coin flies to the counter.
    /// </summary>
    static float ScreenDistance(GameObject coin)
    {
        Vector3 vtScreen = Camera.main.WorldToScreenPoint(coin.transform.position);
        return new Vector2(vtScreen.x - CommonData.COIN_END_POS_X, vtScreen.y - CommonData.COIN_END_POS_Y).magnitude;
    }

    [Fact]
    public void PickupsCountOnceFlyAndFeedTheEndlessTier()
    {
        // Only BuildRun is called here, so the countdown is still running: the first coin taken
        // stays uncounted even after the 3.1 s that follow.
        Player player = BuildRun();
        Take<CCoin>();
        EngineHost.Run(3.1f);
        Assert.Equal(0, player.CoinCount);

        // This coin is placed one unit ahead, so it is a separate coin. The second OnTriggerEnter
        // on it leaves the count at 1, which shows that a coin counts once.
        GameObject coin = Take<CCoin>(player.transform.position + Vector3.forward);
        coin.SendMessage("OnTriggerEnter", Body);
        Assert.Equal(1, player.CoinCount);
        float fDistance = ScreenDistance(coin);
        EngineHost.Step();
        Assert.True(ScreenDistance(coin) < fDistance);
        // 0.3 s after the pickup, the coin has finished its flight and is deactivated.
        EngineHost.Run(0.3f);
        Assert.False(coin.activeSelf);

        // Together, these two pickups raise the count from 1 to 3.
        Take<CDoubleCoin>();
        Take<CCoin>();
        Assert.Equal(3, player.CoinCount);

        // With the magnet a coin within 10 flies to the player, one farther stays
        Take<CMagnet>();
        // The near coin is 8 away, inside the magnet's range of 10. The far one is 40 away. The
        // count reaches 5 from 3 although only the near coin is collected.
        GameObject near = Place<CCoin>(player.transform.position + new Vector3(8f, 0f, 0f));
        GameObject far = Place<CCoin>(player.transform.position + new Vector3(40f, 0f, 0f));
        EngineHost.Run(0.5f);
        Assert.Equal(5, player.CoinCount);
        Assert.False(near.activeSelf);
        Assert.True(far.activeSelf);

        // A diamond is deactivated on contact, with no flight like a coin's.
        Assert.False(Take<CDiamond>().activeSelf);
        Assert.Equal(1, player.m_iDiamondsCount);
        // Debris goes to the saved data's count, and the HUD's progress label then starts with
        // "1/".
        Take<Debris>();
        Assert.Equal(1, CGameDataMgr.Instance.DebrisCount);
        Assert.StartsWith("1/", HudChild("Debris/LabelProgress").GetComponent<UILabel>().text);
    }

    [Fact]
    public void ToolsRunForTheirTimeThenEndAndBlockEachOther()
    {
        // With 120 pieces of 20 units, the track outlasts the roughly 30 s of tool timings that
        // follow.
        Player player = StartRun(120);
        CToolMgr tools = player.m_oToolMgr;
        CControlSlide slide = player.m_oControlSlide;
        GameObject objCarrier = player.GetComponentInChildren<RolerAnimation>().m_objCarrier;
        GameObject objPing = HudChild("SpritePingpong").gameObject;
        GameObject objReverse = HudChild("Reverse").gameObject;
        // The max speed is read before any buff, so the slide speeds can be compared with it.
        float fMax = DataAdjust.iMaxSpeed;

        // Speed up for its time, its icons showing and draining with it, the camera backed off
        Take<SpeedUP>();
        // After 2.5 s, the icon's life fill is about 0.5 (checked to one decimal), which fits a
        // speed up of about 5 s. 2.5 + 2.6 = 5.1 s is past its end.
        EngineHost.Run(2.5f);
        Assert.Equal(fMax + 10, slide.Speed);
        Assert.Equal(0.5f, HudChild("PropIcon").GetChild(0).FindChild("Life").GetComponent<UISprite>().fillAmount, 1);
        Assert.Equal("zhuangtai_jiashu", objPing.GetComponent<UISprite>().spriteName);
        Assert.True(objPing.activeSelf && CameraDistance() > 10.5f);
        EngineHost.Run(2.6f);
        Assert.False(tools.m_bSpeedUpActive || objPing.activeSelf);
        Assert.Equal(fMax, slide.Speed);
        // Two more seconds let the camera settle back to its resting distance.
        EngineHost.Run(2f);
        Assert.Equal(System.Math.Sqrt(73), CameraDistance(), 1);
        // Speed up and speed down cancel each other; the speed down's pulse stays, and it draws
        // the camera in
        Take<SpeedUP>();
        // A speed down taken during a speed up clears the speed-up flag, and the speed drops
        // straight to fMax - 10 on the next frame.
        Take<SpeedDown>();
        EngineHost.Step();
        Assert.False(tools.m_bSpeedUpActive);
        Assert.Equal(fMax - 10, slide.Speed);
        Assert.True(objPing.activeSelf);
        Assert.Equal("zhuangtai_guike", objPing.GetComponent<UISprite>().spriteName);
        EngineHost.Run(2f);
        Assert.True(CameraDistance() < 7f);
        // A speed up over the speed down backs the camera off for its own time
        Take<SpeedUP>();
        // 2 s + 3.5 s = 5.5 s, past the roughly 5 s a speed up lasts, so the second check finds it
        // over.
        EngineHost.Run(2f);
        Assert.False(tools.m_bSpeedDownActive);
        Assert.True(tools.m_bSpeedUpActive && CameraDistance() > 10.5f);
        EngineHost.Run(3.5f);
        Assert.False(tools.m_bSpeedUpActive);

        // The shield ends a running reverse and its prompt, then turns away reverse, speed down and bucket
        Take<CReverse>();
        Assert.True(objReverse.activeSelf);
        // Once the shield is up, the reverse, speed down and bucket taken next have no effect.
        Take<CProtection>();
        Take<CReverse>();
        Take<SpeedDown>();
        Take<Bucket>();
        Assert.False(tools.m_bReverseActive || tools.m_bSpeedDownActive || objReverse.activeSelf);
        // A negative ink time means the bucket put no ink on the screen.
        Assert.True(SprayInk.m_oInstance.GetInkTime() < 0);
        // After 8 s the shield is over, and the camera is back at sqrt(73).
        EngineHost.Run(8f);
        Assert.False(tools.m_bShieldActive);
        Assert.Equal(System.Math.Sqrt(73), CameraDistance(), 1);

        // While a bucket's ink is on the screen the next one is turned away
        Take<Bucket>();
        // A fresh bucket's ink runs about 5 s. A second bucket 1 s later leaves the time below
        // 4.1, so the time was not restarted.
        Assert.True(SprayInk.m_oInstance.GetInkTime() > 4.9f);
        EngineHost.Run(1f);
        Take<Bucket>();
        Assert.True(SprayInk.m_oInstance.GetInkTime() < 4.1f);

        // The shark rides at its speed, blurred, without the carrier; shield and speed down do nothing
        Take<CShark>();
        // The shark sets the slide speed to its own constant, with the blur at its maximum and the
        // swim animation playing.
        Assert.Equal(CommonData.SHARK_SLIDE_SPEED, slide.Speed);
        Assert.Equal(CommonData.CAMERA_BLUR_MAX_AMOUNT, CameraFollow.GetInstance().m_fBlurAmount);
        Assert.True(player.IsPlaySwimAnim());
        Take<CProtection>();
        Take<SpeedDown>();
        Assert.False(tools.m_bShieldActive || tools.m_bSpeedDownActive || objCarrier.activeSelf);
        // 8.4 s ends the shark. The speed drops back inside the normal min..max range, the blur
        // clears, and the carrier shows again.
        EngineHost.Run(8.4f);
        Assert.False(tools.m_bSharkActive);
        Assert.InRange(slide.Speed, DataAdjust.iMinSpeed, fMax);
        Assert.Equal(0f, CameraFollow.GetInstance().m_fBlurAmount);
        Assert.True(objCarrier.activeSelf);

        // The glider flies and turns reverse away
        Take<CGlider>();
        // A reverse taken during the glider is refused. The glider itself ends within 8.1 s.
        Take<CReverse>();
        Assert.Equal(CommonData.AUTO_FLY_SPEED, slide.Speed);
        Assert.False(tools.m_bReverseActive);
        EngineHost.Run(8.1f);
        Assert.False(tools.m_bActiveAutoFly);
        Assert.InRange(slide.Speed, DataAdjust.iMinSpeed, fMax);
    }

    [Fact]
    public void SlideSpeedAndSteeringFollowTheRolersTuning()
    {
        // The boy's tuning, riding no carrier
        Player player = BuildRun(120);
        // Setting the carrier index after BuildRun, but before the countdown runs, still takes
        // effect, as the null carrier below shows.
        SelectUI.m_iSelectCarrierIndex = 0;
        EngineHost.Run(3.1f);
        CControlSlide slide = player.m_oControlSlide;
        Assert.Null(player.GetComponentInChildren<RolerAnimation>().m_objCarrier);
        // From the min speed the init acceleration up to the normal speed, the run acceleration on to the max
        float fSpeed = slide.Speed;
        // At the end of the countdown the speed lies between the min and 2 below the normal speed,
        // so the next 0.1 s is still in the initial acceleration phase.
        Assert.InRange(fSpeed, DataAdjust.iMinSpeed, DataAdjust.iNormalSpeed - 2);
        EngineHost.Run(0.1f);
        // 0.1 s adds iInitAcceleration × 0.1 to the speed, within 0.01.
        Assert.Equal(fSpeed + DataAdjust.iInitAcceleration * 0.1f, slide.Speed, 0.01);
        EngineHost.Run(1f);
        fSpeed = slide.Speed;
        EngineHost.Run(0.1f);
        // About 1.1 s later the speed is past normal, and 0.1 s adds iRunAcceleration × 0.1.
        Assert.Equal(fSpeed + DataAdjust.iRunAcceleration * 0.1f, slide.Speed, 0.01);
        EngineHost.Run(1f);
        // One more second reaches the max, and the speed stays clamped there.
        Assert.Equal(DataAdjust.iMaxSpeed, slide.Speed);

        // The tilt held: the rotate force goes from its min to its max with the time factor, the down acceleration slows
        Tilt(0.2f, 0f);
        // One frame of a 0.2 tilt moves the side offset by 0.2 × Lerp(min force, max force, time
        // factor / 60) / 60. This is a single 60 fps frame, with the force interpolated at one
        // frame's share of the time factor.
        Assert.Equal(0.2f * Mathf.Lerp(DataAdjust.fRotateMinForce, DataAdjust.fRotateMaxForce, DataAdjust.fRotateTimeFactor / 60f) / 60f, slide.m_fSideOffset, 1e-4);
        EngineHost.Run(0.5f);
        float fSide = slide.m_fSideOffset;
        fSpeed = slide.Speed;
        EngineHost.Step();
        // After 0.5 s held (30 frames), each frame moves the side offset by 0.2 × max force / 60,
        // so the force has reached its max. The speed changes by iDownAcceleration / 60 per frame.
        Assert.Equal(0.2f * DataAdjust.fRotateMaxForce / 60f, slide.m_fSideOffset - fSide, 1e-4);
        Assert.Equal(fSpeed + DataAdjust.iDownAcceleration / 60f, slide.Speed, 1e-3);

        // A max of 25 set on the tuning screen bounds the slide; speed up and down move the bounds by their buffs
        DataAdjust.iMaxSpeed = 25;
        // A single level frame is enough for the new max of 25 to clamp the speed.
        Tilt(0f, 0f);
        Assert.Equal(25f, slide.Speed);
        Take<SpeedUP>();
        EngineHost.Run(1f);
        // A speed up lifts the bound by SPEED_UP_BUFF_MAX_SPEED. A speed down taken after it
        // replaces that with SPEED_DOWN_BUFF_MAX_SPEED. After 5.5 s the bound is back at 25.
        Assert.Equal(25f + CommonData.SPEED_UP_BUFF_MAX_SPEED, slide.Speed);
        Take<SpeedDown>();
        EngineHost.Step();
        Assert.Equal(25f + CommonData.SPEED_DOWN_BUFF_MAX_SPEED, slide.Speed);
        EngineHost.Run(5.5f);
        Assert.Equal(25f, slide.Speed);
    }

    [Fact]
    public void JumpQTEHopsAlongItsCurvesTapsInAndOutOfTheWindowAndLands()
    {
        Player player = StartRun();
        // The path's points lie at height 3, 10 apart from z 15 to z 55, and are named Point1, 3,
        // 5, 6 and 7.
        GameObject path = new GameObject("JumpPath");
        int[] arrPoint = { 1, 3, 5, 6, 7 };
        for (int i = 0; i < arrPoint.Length; i++)
        {
            GameScene.Child(path, "Point" + arrPoint[i], new Vector3(0f, 3f, 15f + 10f * i));
        }
        // Sending the path's collider to the player starts the jump, and the player's rigidbody
        // becomes kinematic.
        player.SendMessage("OnTriggerEnter", path.AddComponent<BoxCollider>());
        Assert.True(player.rigidbody.isKinematic);
        RolerAnimation anim = player.GetComponentInChildren<RolerAnimation>();
        GameObject objClick = HudChild("QTEClick").gameObject;
        List<Vector3> listPos = new List<Vector3>();
        // Each frame's position is recorded, so that the points and the arc can be checked once
        // the jump is over.
        System.Action step = () => { EngineHost.Step(); listPos.Add(player.transform.position); };
        for (int iHop = 0; iHop < 2; iHop++)
        {
            while (!objClick.activeSelf) step();
            // While the QTE button shows, time runs at 0.2.
            Assert.Equal(0.2f, Time.timeScale);
            // The first tap comes 0.08 into the 0.45..0.55 window, the second before it
            EngineHost.Run(iHop == 0 ? 25 / 60f : 0f);
            objClick.SendMessage("OnClick");
            // A tap inside the window plays the fly-end animation, and an early tap plays the
            // fall. Either way, the time scale returns to 1.
            Assert.Equal(iHop == 0 ? EuAnimationType.anim_fly_end : EuAnimationType.anim_fall, anim.m_euAnimState);
            Assert.Equal(1f, Time.timeScale);
        }
        // The loop is capped at 600 frames (10 s at 60 fps) while it waits for the slide state to
        // return to normal.
        for (int i = 0; i < 600 && player.m_euSlideState != EuSlideState.eu_normal; i++) step();
        // Every path point must have been passed within 1 unit.
        foreach (Transform trsPoint in path.transform)
        {
            Assert.Contains(listPos, p => (p - trsPoint.position).magnitude < 1f);
        }
        // Later hops arc 25 over the middle, so 12.5 at the top
        Assert.Contains(listPos, p => p.z > 15f && p.z < 25f && p.y > 15f);
        // After landing the physics is back: the body is not kinematic, the collider is not a
        // trigger, and gravity is on. 0.1 s later the player is at the track height of 3 and past
        // the last point at z 55.
        Assert.False(player.rigidbody.isKinematic || Body.isTrigger);
        Assert.True(player.rigidbody.useGravity);
        EngineHost.Run(0.1f);
        Assert.Equal(3f, player.transform.position.y, 1);
        Assert.True(player.transform.position.z > 55f);
    }

    [Fact]
    public void RolerWearsThePicksAndLeansBackOnTheSideItLeaned()
    {
        // PrefabMgr's frog feet, one foot on each foot bone, and its surfboard in the prefab carrier's place
        SelectUI.m_iSelectDecorationIndex = (int)EuOrnamentCategory.eu_frog_feets;
        // The decoration is chosen before BuildRun and the carrier after it. Both are in place
        // once the countdown has run. The decoration index is reset afterwards.
        Player player = BuildRun();
        SelectUI.m_iSelectCarrierIndex = 2;
        EngineHost.Run(3.1f);
        SelectUI.m_iSelectDecorationIndex = 0;
        RolerAnimation anim = player.GetComponentInChildren<RolerAnimation>();
        // The left foot bone carries the "Feets(Clone)" child, and the right foot bone a child
        // named "frog".
        Assert.Equal("Feets(Clone)", anim.m_objLeftFoot.transform.GetChild(0).name);
        Assert.Equal("frog", anim.m_objRightFoot.transform.GetChild(0).name);
        Assert.Equal("Surfboard(Clone)", anim.m_objCarrier.name);
        // The chosen carrier hangs directly under the roler's animation object, and no "Carrier"
        // child is left, so the prefab carrier was replaced.
        Assert.Same(anim.transform, anim.m_objCarrier.transform.parent);
        Assert.Null(anim.transform.FindChild("Carrier"));
        Assert.Equal(EuAnimationType.anim_idle, anim.m_euAnimState);

        // A slight tilt with no lean taken plays no lean back
        Tilt(0.05f, 0f);
        Assert.Equal(EuAnimationType.anim_idle, anim.m_euAnimState);
        // iSide is -1 for the left and 1 for the right. A 0.5 tilt held 0.3 s plays the lean
        // toward that side and moves x the same way. Levelling out plays the matching lean back,
        // and 0.4 s later the idle clip plays.
        for (int iSide = -1; iSide <= 1; iSide += 2)
        {
            float fX = player.transform.position.x;
            Tilt(0.5f * iSide, 0.3f);
            Assert.Equal(iSide < 0 ? EuAnimationType.anim_to_left : EuAnimationType.anim_to_right, anim.m_euAnimState);
            Assert.Equal(iSide, Mathf.Sign(player.transform.position.x - fX));
            Tilt(0f, 0f);
            Assert.Equal(iSide < 0 ? EuAnimationType.anim_back_left : EuAnimationType.anim_back_right, anim.m_euAnimState);
            Tilt(0f, 0.4f);
            Assert.True(anim.animation.IsPlaying("thirdRunIdle"));
        }
        // Left, then straight to the right, refused while the left is locked: level leans back left
        Tilt(-0.5f, 0.3f);
        Tilt(0.5f, 0.1f);
        Tilt(0f, 0f);
        Assert.Equal(EuAnimationType.anim_back_left, anim.m_euAnimState);
        // After 0.4 s level the left lean is no longer locked, so a right tilt leans right at
        // once.
        Tilt(0f, 0.4f);
        Tilt(0.5f, 0f);
        Assert.Equal(EuAnimationType.anim_to_right, anim.m_euAnimState);

        // Iron and fish carriers made at another level leave the first one's look: the iron's body
        // shares the third-level mesh's material
        PrefabMgr art = PrefabMgr.GetInstance();
        // Each carrier gets separate texture objects for look 1 and look 2, so the Same checks can
        // tell which texture a material holds.
        art.m_textureIron1 = art.m_textureFish1 = new Texture2D(1, 1);
        art.m_textureIron2 = art.m_textureFish2 = new Texture2D(1, 1);
        Material matIron = art.m_CarrierIron.transform.FindChild("iron3_mesh").renderer.sharedMaterial;
        // The iron carrier gets an "iron_mesh" child that shares iron3_mesh's material, so the two
        // meshes start out with one material object.
        GameScene.Child(art.m_CarrierIron, "iron_mesh", Vector3.zero).AddComponent<MeshRenderer>().sharedMaterial = matIron;
        art.m_CarrierFish.transform.FindChild("joint23").renderer.sharedMaterial = new Material((Shader)null);
        GameObject iron1 = art.GetCarrier(3, 1);
        GameObject fish1 = art.GetCarrier(6, 1);
        // The level-3 carriers are built after the level-1 ones. The asserts check that this left
        // the level-1 carriers with the look-1 textures.
        art.GetCarrier(3, 3);
        art.GetCarrier(6, 3);
        Assert.Same(art.m_textureIron1, iron1.transform.FindChild("iron_mesh").renderer.sharedMaterial.mainTexture);
        Assert.Same(art.m_textureFish1, fish1.transform.FindChild("joint23").renderer.sharedMaterial.mainTexture);
    }

    [Fact]
    public void PlayerSlidesThePointsPassingLayersToTheTracksEndAndTheRunEnds()
    {
        Player player = StartRun();
        PipeMgr pipeMgr = GameMgr.Instance.m_oPipeMgr;
        // The pieces run 20 long from z 10, so z 30..50 is the second piece. The first piece's
        // layer, 0, was taken away on entering it.
        EngineHost.Run(2.1f);
        // On layer 2's points, 3 high; entering it took layer 0 away
        Assert.InRange(player.transform.position.z, 30f, 50f);
        // On the slide points the player is exactly at x 0 and y 3, and faces straight forward.
        Assert.Equal(new Vector3(0f, 3f, player.transform.position.z), player.transform.position);
        Assert.Equal(Vector3.forward, player.m_oControlSlide.StandForward);
        Assert.Equal(1, pipeMgr.GetCurPipeId(1));
        // 1.5 s more brings the player to the end of the third piece, at z 70. Layer 1 is gone,
        // and the player stops at about 69.9 with the splash, the end UI and the end state.
        EngineHost.Run(1.5f);
        Assert.Equal(-1, pipeMgr.GetCurPipeId(1));
        Assert.True(player.m_bArriveTerminal);
        Assert.Equal(69.9f, player.transform.position.z, 1);
        Assert.NotNull(GameObject.Find("Splash(Clone)"));
        Assert.Equal(EuUIType.enum_end_ui, UIMgr.Instance.m_euTopUI);
        Assert.Equal(EU_GAME_STATE.enum_game_state_end, GameMgr.Instance.m_euGameState);
    }

    // BuildRun's track, ended as a normal run of level 2 (goals: arrive, within 2 minutes, 100 coins)
    static Player StartLevelRun(int iPieceCount)
    {
        UIPrefabs.End();
        Player player = StartRun(iPieceCount);
        // The level type is switched to normal only after the countdown, so the run is built as
        // endless but ends as a normal level.
        GameMgr.g_euLevelType = EuLevelType.eu_normal_level;
        return player;
    }

    /// <summary>
    /// Goal n counts as met when the end screen's "Complete" + n marker is active.
    /// </summary>
    static bool Met(int iTask)
    {
        return EndUI.Instance.transform.FindChild("Complete" + iTask).gameObject.activeSelf;
    }

    [Fact]
    public void ObstacleHitIsBlockedUnderAShieldAndEndsTheLifeWithout()
    {
        // The rock carries ObsCoconut, so touching it counts as hitting an obstacle.
        Player player = StartLevelRun(120);
        GameObject rock = new GameObject("Rock", typeof(ObsCoconut));
        // Under the shield, the hit is counted as blocked and the rock is deactivated. After 8 s
        // the shield is gone, the run continues and the player is past z 100.
        Take<CProtection>();
        rock.SendMessage("OnTriggerEnter", Body);
        Assert.Equal(1, player.m_iBlockObstacleCount);
        Assert.False(rock.activeSelf);
        EngineHost.Run(8f);
        Assert.False(player.m_oToolMgr.m_bShieldActive);
        Assert.Equal(EU_GAME_STATE.enum_game_state_running, GameMgr.Instance.m_euGameState);
        Assert.True(player.transform.position.z > 100f);

        // The same rock, reactivated and hit without a shield, ends the run. The player stays
        // where it was over the next second, and the first goal stays unmet.
        rock.SetActiveRecursively(true);
        rock.SendMessage("OnTriggerEnter", Body);
        Vector3 vtPos = player.transform.position;
        EngineHost.Run(1f);
        Assert.Equal(EU_GAME_STATE.enum_game_state_end, GameMgr.Instance.m_euGameState);
        Assert.Equal(EuDieType.eu_collide_obstacle, player.m_euDieType);
        Assert.Equal(vtPos, player.transform.position);
        Assert.Equal(EuUIType.enum_end_ui, UIMgr.Instance.m_euTopUI);
        Assert.False(Met(1));
    }

    [Fact]
    public void EndScreenListsTheLevelsGoalsMetOrNotAsPlayed()
    {
        // On 3 pieces, 5 s is enough to reach the end at z 70.
        StartLevelRun(3);
        EngineHost.Run(5f);
        Transform trsEnd = EndUI.Instance.transform;
        // The goal labels keep their colour markup, which the comparisons include.
        Assert.Equal("[27CEF0]Arrive the swimming pool[-]", trsEnd.FindChild("LabelTask1").GetComponent<UILabel>().text);
        Assert.Equal("[27CEF0]Finish level in [-][ff8000]02:00[-]", trsEnd.FindChild("LabelTask2").GetComponent<UILabel>().text);
        Assert.Equal("[27CEF0]Achieve [-][ff8000]100 coins[-]", trsEnd.FindChild("LabelTask3").GetComponent<UILabel>().text);
        // Arriving within 2:00 meets goals 1 and 2. No coins were picked up, so goal 3 is not met.
        Assert.True(Met(1) && Met(2));
        Assert.False(Met(3));
    }

    [Fact]
    public void NormalRunAddsItsCoinsAndDiamondsToTheSavedTotalsOnce()
    {
        // The saved coin total starts at 10, so the expected 12 is the old total plus the run's
        // two coins.
        PlayerPrefs.SetInt("CoinCount", 10);
        StartLevelRun(3);
        Take<CCoin>();
        Take<CCoin>(Player.GetInstance().transform.position + Vector3.forward);
        Take<CDiamond>();
        // The first 5 s reaches the end UI. The extra 5 s shows that the totals are not added
        // again while the end screen stays open.
        EngineHost.Run(5f);
        Assert.Equal(EuUIType.enum_end_ui, UIMgr.Instance.m_euTopUI);
        EngineHost.Run(5f);
        Assert.Equal(12, PlayerPrefs.GetInt("CoinCount"));
        Assert.Equal(1, PlayerPrefs.GetInt("DiamondCount"));
    }

    [Fact]
    public void RunCountsCombosToolUsesAndScoreForTheGoals()
    {
        Player player = StartRun();
        // Coins less than a second apart make a combo, a longer gap breaks it
        for (int i = 0; i < 3; i++)
        {
            // The three coins in the same frame form a combo. After 1.1 s the fourth coin starts a
            // new one, so the max combo stays 3. These four coins make a score of 40.
            Take<CCoin>();
        }
        EngineHost.Run(1.1f);
        Take<CCoin>();
        Assert.Equal(3, player.MaxComboCount);
        Assert.Equal(40, player.GetScores());
        // A refill counts as a use, the shark's shield does not, nor a speed up it blocks
        Take<CMagnet>();
        // The second magnet, taken 1 s into the first one, counts as a second use.
        EngineHost.Run(1f);
        Take<CMagnet>();
        Take<CProtection>();
        Take<CShark>();
        Take<SpeedUP>();
        EngineHost.Run(1f);
        // The goals are three pairs of task type and target: magnet 2, shield 2, speed up 1.
        // IsCompleteTask(0) checks the magnet goal and IsCompleteTask(2) the speed-up goal.
        LevelTask task = new LevelTask(1, 1, 0, "", "", EuTaskType.eu_task_use_magnet, 2,
            EuTaskType.eu_task_use_shield, 2, EuTaskType.eu_task_use_acc, 1);
        Assert.True(task.IsCompleteTask(0));
        Assert.Equal(1, player.m_iUseShieldTimes);
        // Only the shield taken directly counts, and the speed up taken during the shark is not
        // counted as a use.
        Assert.False(task.IsCompleteTask(2));
    }

    static void Tilt(float x, float seconds)
    {
        // Sets only the accelerometer's x. One Step lets the new value be read before the tilt is
        // held for the given seconds.
        Input.acceleration = new Vector3(x, 0f, 0f);
        EngineHost.Step();
        EngineHost.Run(seconds);
    }
}
