/*
 * Checks how scene managers lay props, ground and obstacles on track pieces and deactivate them
 * again, how pooled obstacles react when the player's collider enters their triggers, and how
 * endless runs pick obstacle layouts by scene and hardness. Pipe builds a piece root holding
 * PosMid0 and a Model with ComponentData. SceneMgr.GenerateSceneElement takes that piece with a
 * piece index and a pipe id, and RecoverSceneElement with the same index deactivates what was
 * placed. Live finds objects by their clone names, so the facts can count what was made. The
 * obstacle fact builds its prefabs in code and registers them with EngineHost under "Obstacle/" +
 * id before the CScenePool pops them.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests : GameTest
{
    /// <summary>
    /// Creates a named child of the parent at the origin.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        return GameScene.Child(parent, name, Vector3.zero);
    }

    /// <summary>
    /// Matches the object name exactly, so only instances named with Unity's "(Clone)" suffix are
    /// found.
    /// </summary>
    static GameObject[] Live(string name)
    {
        return Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Where(o => o.name == name).ToArray();
    }

    // A laid piece: the model with ComponentData under a root holding PosMid0
    static ComponentData Pipe(Vector3 pos)
    {
        // The piece root is placed at pos. The expected positions of the obstacle and the props
        // are read relative to it.
        GameObject root = new GameObject("Pipe");
        root.transform.position = pos;
        Child(root, "PosMid0");
        return Child(root, "Model").AddComponent<ComponentData>();
    }

    /// <summary>
    /// A plate counts as lit when its child object under the board is active.
    /// </summary>
    static bool Lit(GameObject board, string plate)
    {
        return board.transform.FindChild(plate).gameObject.activeSelf;
    }

    static Animation Clips(GameObject obj, params string[] clips)
    {
        Animation anim = obj.AddComponent<Animation>();
        foreach (string clip in clips)
        {
            // Each clip is 5 s long, so it is still playing when the facts check it a few seconds
            // later.
            anim.AddClip(new AnimationClip { length = 5f }, clip);
        }
        return anim;
    }

    static T Falling<T>(GameObject obj) where T : Component
    {
        // The Rigidbody is added before the obstacle component, so the body is there once the
        // component is attached.
        obj.AddComponent<Rigidbody>();
        return obj.AddComponent<T>();
    }

    // A pooled obstacle over a pipe body, its danger marker laid 1 s after placing
    static GameObject PlaceOverPipe(CScenePool pool, int id, Vector3 pos)
    {
        GameObject body = new GameObject("Body");
        body.layer = 9;
        // The body is a collider 1 unit high, centred 5 below the obstacle, so its top is 4.5
        // below it. That is where the danger marker is expected, for example y -4.5 for an
        // obstacle at y 0.
        body.transform.position = pos + Vector3.down * 5f;
        body.AddComponent<BoxCollider>().size = new Vector3(10f, 1f, 10f);
        GameObject obj = pool.Pop(id);
        obj.transform.position = pos;
        // SetDangerReveal is sent only after the obstacle is positioned, so the marker is laid
        // under its final place.
        obj.SendMessage("SetDangerReveal");
        return obj;
    }

    /// <summary>
    /// Sets the level type and the normal phone configuration before the HUD and the scene are
    /// built.
    /// </summary>
    static GameMgr Game(EuLevelType levelType)
    {
        GameMgr.g_euLevelType = levelType;
        CGameDataMgr.g_euPhoneConfig = EuPhoneConfiguration.eu_config_normal;
        Hud.Build();
        return GameScene.Build();
    }

    /// <summary>
    /// An obstacle belongs to a scene when its grandparent carries the name of that scene's
    /// obstacle file for level 1.
    /// </summary>
    static bool InScene(GameObject obstacle, int scene)
    {
        return obstacle.transform.parent.parent.name == Scene.GetObstacleFile(scene, 1);
    }

    [Fact]
    public void DesertLevelPlacesPipePropsAndGivesThemBack_ForestDarkensOverCave()
    {
        GameMgr.g_euLevelType = EuLevelType.eu_normal_level;
        CGameDataMgr.g_euPhoneConfig = EuPhoneConfiguration.eu_config_normal;
        WarnBoardPrefab.Register();
        ComponentData pipe = Pipe(new Vector3(0f, 0f, 100f));
        // The last array holds one entry per pipe index. In the forest and cave cases, a 1 at
        // index 1 marks that pipe as a cave.
        SceneMgr sceneMgr = new SceneMgr(3, 1, new int[] { 0, 0 });

        // Piece index 1 is laid with the stone-road pipe id. RecoverSceneElement later uses the
        // same index.
        sceneMgr.GenerateSceneElement(1, (int)publ_config.pipeline_stoneroad, pipe);

        // Obstacle3_1 puts obstacle 0 on pipe 1; its board lights both plates
        GameObject obstacle = Live("0(Clone)").Single();
        Assert.Equal(new Vector3(0f, 0f, 100f), obstacle.transform.position);
        GameObject board = Live("Board(Clone)").Single();
        Assert.True(Lit(board, "Top") && Lit(board, "Mid"));
        // With the pipe at (0, 0, 100), the board sits 7 right, 9 up and 3 ahead of it.
        Assert.Equal(new Vector3(7f, 9f, 103f), board.transform.position);
        // The ground, the torch 6 right of the pipe (relative data of pipe id 1), the pyramid of 3_1
        GameObject ground = Live("Ground1(Clone)").Single();
        GameObject torch = Live("torch(Clone)").Single();
        Assert.Equal(new Vector3(6f, 0f, 100f), torch.transform.position);
        GameObject pyramid = Live("pyramid(Clone)").Single();

        // Recovering index 1 deactivates every object placed for it.
        sceneMgr.RecoverSceneElement(1);

        Assert.False(obstacle.activeSelf || ground.activeSelf || torch.activeSelf || pyramid.activeSelf);

        // A forest level with a cave on pipe 1
        SceneMgr forest = new SceneMgr(2, 1, new int[] { 0, 1 });
        Color normal = RenderSettings.ambientLight;
        // Entering the cave pipe scales the ambient light to 0.3 of its normal value. Pipe 2
        // restores it.
        forest.ChangeLightForestScene(1);
        Assert.Equal(normal * 0.3f, RenderSettings.ambientLight);
        forest.ChangeLightForestScene(2);
        Assert.Equal(normal, RenderSettings.ambientLight);
    }

    [Fact]
    public void ObstacleTriggersReactToThePlayerAndHandMarkersBack()
    {
        Game(EuLevelType.eu_normal_level);
        GameMgr.g_euSceneType = EuSceneType.eu_scene_forest;
        GameObject player = new GameObject("Roler");
        player.layer = 14;
        Collider other = player.AddComponent<BoxCollider>();

        GameObject ice = new GameObject("IceTrigger");
        GameObject objIce = Child(ice, "Ice");
        // The prefab is registered before the pool is created, so Pop(id) can build the ice
        // trigger from it.
        EngineHost.RegisterPrefab("Obstacle/" + (int)CityPipe.elem_iceTrigger, ice);
        Falling<ObsIceOrgan>(objIce);
        ice.AddComponent<IceTrigger>();
        GameObject cast = new GameObject("CoconutCast");
        GameObject[] arrObj = { Child(cast, "CoconutObject"), Child(cast, "CoconutObject") };
        EngineHost.RegisterPrefab("Obstacle/" + (int)CityPipe.elem_coconut_cast, cast);
        foreach (GameObject obj in arrObj) Falling<ObsCoconut>(obj);
        cast.AddComponent<CoconutCast>();
        CScenePool pool = new CScenePool(Scene.GetObstaclePath());
        // The two pooled obstacles are placed 100 apart on x, each over its own pipe body.
        ice = PlaceOverPipe(pool, (int)CityPipe.elem_iceTrigger, new Vector3(100f, 0f, 0f));
        cast = PlaceOverPipe(pool, (int)CityPipe.elem_coconut_cast, new Vector3(200f, 0f, 0f));
        ObsIceOrgan iceOrgan = ice.GetComponentInChildren<ObsIceOrgan>();
        ObsCoconut[] arrCoconut = cast.GetComponentsInChildren<ObsCoconut>();

        GameObject ballTrigger = new GameObject("BallTrigger");
        ObsBall ball = Falling<ObsBall>(Child(ballTrigger, "Ball"));
        ballTrigger.AddComponent<BallTrigger>();
        Animation door = Clips(new GameObject("Door"), "doorCloseAnim", "doorAnim");
        door.gameObject.AddComponent<DoorTrigger>();
        GameObject laser = new GameObject("Laser");
        Transform slotRight = Child(laser, "WeaponSlotRight").transform;
        slotRight.position = new Vector3(5f, 10f, 0f);
        Child(laser, "WeaponSlotLeft").transform.position = new Vector3(-5f, 10f, 0f);
        GameObject laserPipe = new GameObject("Body");
        laserPipe.layer = 9;
        laserPipe.AddComponent<BoxCollider>().size = new Vector3(20f, 1f, 20f);
        GameObject line = Child(laser, "TriggerLine");
        Child(line, "l1");
        Child(line, "r1");
        laser.AddComponent<LaserMove>();
        GameObject laserTrigger = Child(laser, "Trigger");
        laserTrigger.AddComponent<LaserTrigger>();
        GameObject path = new GameObject("Path");
        Animation[] arrLeaves = new[] { "leaves1", "leaves3", "leaves5", "leaves6" }.Select(n => Clips(Child(path, n), "AnimLeaves")).ToArray();
        Animation stone = Clips(Child(path, "Stone1"), "StoneUp", "StoneDown");
        GameObject pathTrigger = Child(path, "Trigger");
        path.AddComponent<LeavesAnimTrigger>();
        path.AddComponent<RandomQTESlidePath>();
        pathTrigger.AddComponent<IceFallTrigger>();
        // 1.1 s passes the 1 s delay before the danger markers are laid.
        EngineHost.Run(1.1f);

        // The danger markers lie on the pipe below the ice and the first coconut
        GameObject[] arrMarker = Live("RevealDanger(Clone)");
        Assert.Equal(2, arrMarker.Length);
        // The ice at (100, 0, 0) gets its marker on the top of its pipe body: -5 + 0.5 = -4.5.
        Assert.Equal(new Vector3(100f, -4.5f, 0f), arrMarker[0].transform.position);

        // The door is entered twice while it opens: it opens once, with one sound
        TextWriter oldOut = System.Console.Out;
        // The console is captured so the audio log lines can be counted. The door is entered
        // twice, yet only one line mentions eu_door.
        StringWriter log = new StringWriter();
        System.Console.SetOut(log);
        foreach (GameObject obj in new[] { ice, cast, ballTrigger, door.gameObject, door.gameObject, laserTrigger, pathTrigger })
        {
            obj.SendMessage("OnTriggerEnter", other);
        }
        System.Console.SetOut(oldOut);
        Assert.Single(log.ToString().Split('\n'), l => l.Contains("eu_door"));
        GameObject warning = GameObject.Find("BallWarning");
        Assert.True(warning.activeSelf);
        // The triggers release the ice organ and the first coconut, and the ice trigger is
        // deactivated. The door plays doorAnim at double speed, and the second coconut is still
        // held.
        Assert.False(iceOrgan.rigidbody.isKinematic);
        Assert.False(ice.activeSelf);
        Assert.True(door.IsPlaying("doorAnim"));
        Assert.Equal(2f, door["doorAnim"].speed);
        Assert.False(arrCoconut[0].rigidbody.isKinematic);
        Assert.True(arrCoconut[1].rigidbody.isKinematic);
        EngineHost.Step();
        // After one frame the laser trigger lies along the right weapon slot's forward direction.
        Assert.True((Vector3.Normalize(laserTrigger.transform.position - slotRight.position) - slotRight.forward).magnitude < 1e-4f);
        // Both rays on the pipe: the line lies from the left hit to the right one, facing the player
        Assert.True((line.transform.right - Vector3.right).magnitude < 1e-4f);
        // The trigger line faces against the player roler's forward direction.
        Assert.True((line.transform.forward + Player.GetInstance().m_trsfrmRoler.forward).magnitude < 1e-4f);
        Assert.True(line.activeSelf);

        // After 0.6 s the second coconut drops. 0.5 s later the leaves play at double speed and
        // the stone's clip is playing.
        EngineHost.Run(0.6f);
        Assert.False(arrCoconut[1].rigidbody.isKinematic);
        EngineHost.Run(0.5f);
        Assert.True(arrLeaves.All(a => a.IsPlaying("AnimLeaves") && a["AnimLeaves"].speed == 2f));
        Assert.True(stone.isPlaying);
        // The ball comes as its warning goes, 2 s after the trigger
        EngineHost.Run(0.8f);
        // Counting from the trigger, 0.6 + 0.5 + 0.8 = 1.9 s still shows the warning. At 2.1 s the
        // warning is gone and the ball moves at 20 along the trigger's forward direction.
        Assert.True(warning.activeSelf && !ball.gameObject.activeSelf);
        EngineHost.Run(0.2f);
        Assert.False(warning.activeSelf);
        Assert.True(ball.gameObject.activeSelf);
        Assert.Equal(ballTrigger.transform.forward * 20f, ball.rigidbody.velocity);

        // Recovered, the obstacles hand their markers back; the laser goes off
        pool.Push(ice, (int)CityPipe.elem_iceTrigger);
        // Pushing the obstacles back removes their markers. Disabling the laser trigger logs a
        // stop of the mask audio and hides the line.
        pool.Push(cast, (int)CityPipe.elem_coconut_cast);
        System.Console.SetOut(log = new StringWriter());
        laserTrigger.SetActive(false);
        System.Console.SetOut(oldOut);
        Assert.Contains("Game audio stop: " + EuAudioType.eu_mask, log.ToString());
        Assert.Empty(Live("RevealDanger(Clone)"));
        Assert.False(line.activeSelf);
        // Used again, the cast comes back with its coconuts held in place
        Assert.Same(cast, pool.Pop((int)CityPipe.elem_coconut_cast));
        // The cast comes back from the pool as the same instance, with its second coconut
        // kinematic again.
        Assert.True(arrCoconut[1].rigidbody.isKinematic);
    }

    [Fact]
    public void EndlessPipesGetObstaclesOfSceneAndHardness_SceneChangesOnTheTrack()
    {
        // The endless level type makes the scene manager use the hardness steps set by
        // ResetEndlessObstacleHard.
        GameMgr game = Game(EuLevelType.eu_endless_level);
        SceneMgr sceneMgr = game.SceneMgr;
        int iScene = (int)GameMgr.g_euSceneType;
        ComponentData pipe = Pipe(new Vector3(0f, -500f, 0f));

        // Step 1 (normal) gives the layout of pipe 1 of Obstacle{scene}_1, step 2 (hard) that of pipe 2
        sceneMgr.ResetEndlessObstacleHard(new int[] { 1 }, 1);
        // Piece index 100 at the normal step gets obstacle 0 from this scene's file, index 101 at
        // the hard step gets obstacle 1, and index 102 gets none.
        sceneMgr.GenerateSceneElement(100, 1, pipe);
        GameObject normal = Live("0(Clone)").Single();
        Assert.True(InScene(normal, iScene));
        sceneMgr.ResetEndlessObstacleHard(new int[] { 1 }, 2);
        sceneMgr.GenerateSceneElement(101, 1, pipe);
        Assert.True(InScene(Live("1(Clone)").Single(), iScene));
        // A piece beyond the section's list gets none
        sceneMgr.GenerateSceneElement(102, 1, pipe);
        Assert.Single(Live("0(Clone)"));
        Assert.Single(Live("1(Clone)"));

        // Past the first section the next scene places the obstacles
        PipeMgr pipeMgr = game.m_oPipeMgr;
        // Each of the first 9 pieces is created and recovered with two frames between them. The
        // scene must not change before the loop ends.
        for (int i = 1; i <= 9; i++)
        {
            Assert.Equal(iScene, (int)GameMgr.g_euSceneType);
            game.CreateAndRecover(i, pipeMgr.GetCurPipeId(i), i);
            EngineHost.Step();
            EngineHost.Step();
        }
        // The scene cycles through 1..4: scene 4 is followed by 1, and scene 2 by 3.
        int iNext = iScene % 4 + 1;
        Assert.Equal(iNext, (int)GameMgr.g_euSceneType);
        Assert.Contains(Live("0(Clone)"), o => InScene(o, iNext));

        // Pipe 100 goes back to the scene that made it, and its index used again gets its ground back
        int iGround = Live("Ground1(Clone)").Length;
        // Piece 100 is recovered, with its obstacle from the first scene deactivated. Laying the
        // same index again leaves the number of ground objects unchanged, so the ground is reused
        // rather than made again.
        sceneMgr.RecoverSceneElement(100);
        Assert.False(normal.activeSelf);
        sceneMgr.GenerateSceneElement(100, 1, pipe);
        Assert.Equal(iGround, Live("Ground1(Clone)").Length);
    }

    [Fact]
    public void EmptyTableLineSmallPhoneAndCaveBranches()
    {
        // A pipe line without data has no obstacle list
        Assert.Null(new PipeObstacleData().GetListItem(EuSceneType.eu_scene_desert, EuEndlessHard.eu_normal));

        // A small phone gets the obstacle but no ground or props; a cave pipe no ground and no relative props
        GameMgr.g_euLevelType = EuLevelType.eu_normal_level;
        // Registers the warning board prefab so SceneMgr can build boards in this fact.
        WarnBoardPrefab.Register();
        ComponentData pipe = Pipe(Vector3.zero);
        // On a small phone, piece 1 still gets its obstacle but no ground, and recovering it
        // deactivates the obstacle.
        CGameDataMgr.g_euPhoneConfig = EuPhoneConfiguration.eu_config_smallphone;
        SceneMgr small = new SceneMgr(3, 1, new int[] { 0, 0 });
        small.GenerateSceneElement(1, 1, pipe);
        GameObject obstacle = Live("0(Clone)").Single();
        Assert.Empty(Live("Ground1(Clone)"));
        small.RecoverSceneElement(1);
        Assert.False(obstacle.activeSelf);

        CGameDataMgr.g_euPhoneConfig = EuPhoneConfiguration.eu_config_normal;
        // Here pipe index 1 is a cave: it gets no ground and no torch, yet the pyramid is still
        // placed.
        SceneMgr cave = new SceneMgr(3, 1, new int[] { 0, 1 });
        cave.GenerateSceneElement(1, 1, pipe);
        Assert.Empty(Live("Ground1(Clone)"));
        Assert.Empty(Live("torch(Clone)"));
        Assert.Single(Live("pyramid(Clone)"));
    }
}
