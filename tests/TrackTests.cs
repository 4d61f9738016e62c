/*
 * Tests that lay the track and check where its pieces, coins, props and debris end up, and how a
 * piece's point paths answer direction and nearest-point queries. Each test starts from the engine
 * reset done by GameTest, then sets the static level type or selection that the code it calls
 * reads. GameScene.Build creates the game and its PipeMgr. A PipeMgr built by hand from an id
 * array gives exact control over the pieces. EngineHost.Run and Step advance simulated time, so
 * timed behaviour is checked on both sides of its moment.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TrackTests : GameTest
{
    /// <summary>
    /// xUnit makes a fresh instance for each fact, so this runs before every test, after the base
    /// reset. These two fields are static, so without this a value set by an earlier test would
    /// carry into the next one.
    /// </summary>
    public TrackTests()
    {
        CGameDataMgr.g_euPhoneConfig = EuPhoneConfiguration.eu_config_normal;
        SelectUI.m_iSelectDecorationIndex = 0;
    }

    /// <summary>
    /// Matches the exact name, so instantiated copies must be asked for with their "(Clone)"
    /// suffix. The list lets callers count matches (Single, Empty) or search them by position.
    /// </summary>
    static List<GameObject> Live(string name)
    {
        return Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Where(o => o.name == name).ToList();
    }

    // A laid piece's model, which sits at its entry point
    static Transform Piece(PipeMgr pipeMgr, int index)
    {
        // The test at 171 goes to .parent to find PosMid0 and PosEnd0, so the model returned here
        // is a child of the piece's root.
        return pipeMgr.GetCurComponentData(index).transform;
    }

    // Level 1 of the city
    static void NormalLevel()
    {
        // Level index 0 is set here, and the tests read LevelData.GetPipeNum(0) and
        // GetInitHeight(0), so both refer to the same level.
        GameMgr.g_euLevelType = EuLevelType.eu_normal_level;
        UIMgr.Instance.SetSelectLevelData(0);
    }

    [Fact]
    public void NormalLevelBuildsTrackPlacesPlayerAndShowsTiltHint()
    {
        // Registers the tutorial prefab because the tilt hint checked below comes from it.
        NormalLevel();
        UIPrefabs.Tutorial();
        LevelData levelData = new LevelData(EuSceneType.eu_scene_city);
        int[] arrId = levelData.GetPipeNum(0);
        int iHeight = levelData.GetInitHeight(0);

        PipeMgr pipeMgr = GameScene.Build().m_oPipeMgr;

        // Layers 0 to 2: the start point, then the level's pieces, each at the exit of the one before
        Assert.Equal(3, pipeMgr.m_dictPipeIndexOfLayerData.Count);
        // The start point reports -1 rather than an id from the level's array.
        Assert.Equal(-1, pipeMgr.GetCurPipeId(0));
        Assert.Equal(arrId[2], pipeMgr.GetCurPipeId(2));
        // The piece on layer 2 sits 30 ahead on z at the level's starting height. The player
        // starts 37 behind the origin at that same height, facing +z.
        Assert.Equal(new Vector3(0f, iHeight, 30f), Piece(pipeMgr, 2).position);
        GameObject player = GameObject.Find("Player");
        Assert.Equal(new Vector3(0f, iHeight, -37f), player.transform.position);
        Assert.Equal(Vector3.forward, player.transform.forward);
        // Props of pipes 0 and 1: pipe 1's ground; the start point has none
        Assert.Single(Live("Ground" + arrId[1] + "(Clone)"));
        Assert.Empty(Live("Ground0(Clone)"));

        // The hint is still absent at 6.9 s and shows by 7.1 s, so it appears between those two
        // times.
        EngineHost.Run(6.9f);
        Assert.Null(TutorialUI.Instance);
        EngineHost.Run(0.2f);
        Assert.Equal("Tilt your phone to turn left or right", GameObject.Find("LabelRotate").GetComponent<UILabel>().text);
    }

    [Fact]
    public void EndlessLevelPicksSceneAndBuildsTheEndlessTrack()
    {
        GameMgr.g_euLevelType = EuLevelType.eu_endless_level;
        PipeMgr pipeMgr = GameScene.Build().m_oPipeMgr;

        // The endless mode chooses the scene itself, so the test only bounds it, as a value from 1
        // to 4.
        Assert.InRange((int)GameMgr.g_euSceneType, 1, 4);
        Assert.IsType<EndlessModePipeMgr>(pipeMgr);
        int iId = pipeMgr.GetCurPipeId(1);
        // The first piece of the endless run is an id from 1 to 25, never the double-exit fork.
        Assert.True(iId >= 1 && iId <= 25 && iId != CommonData.DOUBLE_EXIT_PIPE_INDEX);
        // Same z as in a normal level, but at height 300 instead of the level's starting height.
        Assert.Equal(new Vector3(0f, 300f, 30f), Piece(pipeMgr, 2).position);
    }

    [Fact]
    public void PassingLayersCreatesAheadDeletesBehindAndMovesProps()
    {
        NormalLevel();
        GameMgr game = GameScene.Build();
        PipeMgr pipeMgr = game.m_oPipeMgr;
        int[] arrId = new LevelData(EuSceneType.eu_scene_city).GetPipeNum(0);
        GameObject objPipe1 = Piece(pipeMgr, 1).gameObject;
        // Coins ride 3 over each laid piece's points; a deleted piece takes its coins back
        Vector3 vtCoin1 = objPipe1.transform.position + Vector3.up * 3f;
        Assert.Contains(Live("Coin(Clone)"), o => o.transform.position == vtCoin1);

        // Each pass reports the player on layer 1, then 2, then 3, and gives the game two frames.
        // After layer 3 the track reaches layer 5 (two ahead). Layers 0 and 1 are recovered, the
        // ground of layer 2 is moved away, and layers 3 and 4 keep props.
        for (int layer = 1; layer <= 3; layer++)
        {
            game.CreateAndRecover(layer, pipeMgr.GetCurPipeId(layer), layer);
            EngineHost.Step();
            EngineHost.Step();
        }

        // Pieces up to layer 5, layers 0 and 1 gone back to their pools
        Assert.Equal(6, pipeMgr.m_dictPipeIndexOfLayerData.Count);
        Assert.Equal(arrId[5], pipeMgr.GetCurPipeId(5));
        Assert.Equal(-1, pipeMgr.GetCurPipeId(1));
        // The old piece is deactivated rather than destroyed, so the reference taken before the
        // loop can still be checked.
        Assert.False(objPipe1.activeSelf);
        Assert.DoesNotContain(Live("Coin(Clone)"), o => o.transform.position == vtCoin1);
        Assert.Contains(Live("Coin(Clone)"), o => o.transform.position == Piece(pipeMgr, 5).position + Vector3.up * 3f);
        // Props on layers 3 and 4 only
        Assert.DoesNotContain(Live("Ground" + arrId[2] + "(Clone)"), o => o.transform.position == Piece(pipeMgr, 2).position);
        Assert.Single(Live("Ground" + arrId[4] + "(Clone)"), o => o.transform.position == Piece(pipeMgr, 4).position);
    }

    [Fact]
    public void PipePoolReadsMeshOnceAndHandsPointsToEachPiece()
    {
        // A Pipe is a pool for one piece name. Each Pop hands out a piece whose ComponentData
        // holds points in world space.
        GameScene.RegisterPieces();
        Pipe pool = new Pipe(CommonData.arrPipePartName[1]);

        ComponentData first = pool.Pop().GetComponentInChildren<ComponentData>();
        MeshFilter filter = first.GetComponent<MeshFilter>();
        // The shared mesh is overwritten only after the first pop. The second piece still gets the
        // same 5 points, which shows the mesh was read once, when the pool was made.
        filter.sharedMesh.vertices = new Vector3[16];
        GameObject objSecond = pool.Pop();
        objSecond.transform.position = new Vector3(0f, 0f, 100f);
        ComponentData second = objSecond.GetComponentInChildren<ComponentData>();

        Assert.Equal(5, first.GetPointCount());
        Assert.Equal(5, second.GetPointCount());
        Assert.Equal(new Vector3(0f, -2f, -6.02f), first.GetPoint(0), new Vector3Comparer());
        // The second piece was moved to z=100 after its pop, and its last point is at 100 + 9.9.
        // The points therefore follow the piece's position. For this piece the path spans 15.92 in
        // z, from -6.02 to 9.9.
        Assert.Equal(new Vector3(0f, -2f, 109.9f), second.GetPoint(4), new Vector3Comparer());

        // A piece whose model has no mesh gets no points
        GameObject prefab = (GameObject)Resources.Load(CommonData.arrPipePartName[2]);
        // The prefab is changed before its pool is created, so this pool reads a null mesh and
        // gives 0 points without failing.
        prefab.transform.GetChild(0).GetComponent<MeshFilter>().sharedMesh = null;
        Assert.Equal(0, new Pipe(CommonData.arrPipePartName[2]).Pop().GetComponentInChildren<ComponentData>().GetPointCount());

        // The curving piece's 11 points run on along it, none turning back
        ComponentData curve = new Pipe("Pipe/NewComponent22").Pop().GetComponentInChildren<ComponentData>();
        Assert.Equal(11, curve.GetPointCount());
        for (int i = 1; i < 11; i++)
        {
            Assert.True(curve.GetPoint(i).z < curve.GetPoint(i - 1).z);
        }
    }

    [Fact]
    public void PiecesAreLaidEntryOnTheExitBeforeFacingAlongIt()
    {
        GameScene.RegisterPieces();
        // A piece turning right, then one whose entry is off its root and turned
        ((GameObject)Resources.Load(CommonData.arrPipePartName[1])).transform.FindChild("PosEnd0").localEulerAngles = new Vector3(0f, 90f, 0f);
        Transform trsEntry = ((GameObject)Resources.Load(CommonData.arrPipePartName[7])).transform.FindChild("PosMid0");
        // Piece 7's entry is offset and turned from its root, so laying it means moving and
        // rotating the root until that child lands on the previous exit.
        trsEntry.localPosition = new Vector3(3f, 1f, -10f);
        trsEntry.localEulerAngles = new Vector3(0f, -90f, 0f);
        int[] arrId = { 0, 1, 7, 1 };
        ToolProductor.Instance.AllocationTool(arrId, 1);
        PipeMgr pipeMgr = new PipeMgr(0, arrId, EuSceneType.eu_scene_city);
        pipeMgr.CreateNextPipe(1);

        // The first piece's entry lands at (0,0,10) along +z from the start point.
        Assert.Equal(new Vector3(0f, 0f, 10f), Piece(pipeMgr, 1).parent.FindChild("PosMid0").position, new Vector3Comparer());
        for (int i = 2; i <= 3; i++)
        {
            Transform trsExit = Piece(pipeMgr, i - 1).parent.FindChild("PosEnd0");
            Transform trsIn = Piece(pipeMgr, i).parent.FindChild("PosMid0");
            Assert.Equal(trsExit.position, trsIn.position, new Vector3Comparer());
            Assert.Equal(trsExit.forward, trsIn.forward, new Vector3Comparer());
        }
        // Piece 2 enters facing right because piece 1's exit was turned 90°.
        Assert.Equal(Vector3.right, Piece(pipeMgr, 2).parent.FindChild("PosMid0").forward, new Vector3Comparer());
    }

    [Fact]
    public void LevelWithAMeshlessPieceRunsToItsEnd()
    {
        NormalLevel();
        UIPrefabs.Tutorial();
        Hud.Build();
        GameScene.Build();
        // Layer 6's piece, laid as the run goes on, has a model with no mesh
        int[] arrId = new LevelData(EuSceneType.eu_scene_city).GetPipeNum(0);
        ((GameObject)Resources.Load(CommonData.arrPipePartName[arrId[6]])).transform.GetChild(0).GetComponent<MeshFilter>().sharedMesh = null;

        // Thirty simulated seconds are enough for the player to reach the terminal and for the end
        // screen to become the top UI.
        EngineHost.Run(30f);
        Assert.True(Player.GetInstance().m_bArriveTerminal);
        Assert.Equal(EuUIType.enum_end_ui, UIMgr.Instance.m_euTopUI);
        // A normal run lays no debris
        Assert.Empty(Live("Debris(Clone)"));
    }

    [Fact]
    public void EndlessRunLaysDebrisThePlayerPicks()
    {
        GameMgr.g_euLevelType = EuLevelType.eu_endless_level;
        GameObject objDebris = new GameObject("Debris");
        // Debris is registered as a named prefab that the endless track spawns. The test is the
        // only place it is defined.
        EngineHost.RegisterPrefab("Tool/Debris", objDebris);
        objDebris.AddComponent<Debris>();
        Hud.Build();
        PipeMgr pipeMgr = GameScene.Build().m_oPipeMgr;

        // One on the first point of each piece laid, the start point has none
        List<GameObject> listDebris = Live("Debris(Clone)");
        // Two pieces are laid at build (layers 1 and 2), so there are two pieces of debris.
        Assert.Equal(2, listDebris.Count);
        Assert.Contains(listDebris, o => o.transform.position == pipeMgr.GetCurComponentData(2).GetPoint(0) + Vector3.up * 3f);
        // The trigger is sent with the player's own collider, which counts as a pickup. It hides
        // the debris, raises the saved count to 1 and updates the HUD progress label.
        listDebris[0].SendMessage("OnTriggerEnter", Player.GetInstance().collider);
        Assert.False(listDebris[0].activeSelf);
        Assert.Equal(1, CGameDataMgr.Instance.DebrisCount);
        Assert.StartsWith("1/", GameControlUI.Instance.transform.FindChild("Debris/LabelProgress").GetComponent<UILabel>().text);
    }

    [Fact]
    public void DirectionAndNearestPointFollowThePathNearest()
    {
        GameObject obj = new GameObject("Piece");
        // A 90° turn about y maps local +z to world +x and local +x to world -z. Every expected
        // vector below is a local vector put through this turn.
        obj.transform.eulerAngles = new Vector3(0f, 90f, 0f);
        ComponentData data = obj.AddComponent<ComponentData>();
        List<Vector3> listMid = new List<Vector3> { Vector3.zero, new Vector3(0f, 0f, 1f), new Vector3(0f, 1f, 2f) };
        // The left and right paths are the middle path shifted 1 along local -x and +x.
        data.InitPipe(listMid.Select(v => v + Vector3.left).ToList(), listMid, listMid.Select(v => v + Vector3.right).ToList());
        List<Vector3> listOther = new List<Vector3> { Vector3.zero, new Vector3(0f, 0f, 1f), new Vector3(3f, 0f, 1f), new Vector3(6f, 0f, 1f) };
        // The second path in local space: (3,0,1) and (6,0,1) become world (1,0,-3) and (1,0,-6).
        data.InitOtherPos(listOther, listOther, listOther);
        Vector3 vtRight;

        // Local +z runs along world +x; the last point keeps the segment before it
        Assert.Equal(Vector3.right, data.GetCurDirect(new Vector3(0.1f, 0f, 0.1f), out vtRight), new Vector3Comparer());
        Assert.Equal(new Vector3(0f, 0f, -1f), vtRight, new Vector3Comparer());
        // Near the last middle point the direction is the segment before it, from local (0,0,1) to
        // (0,1,2). That is (0,1,1) normalised, which in world space is (0.7071,0.7071,0).
        Assert.Equal(new Vector3(0.7071f, 0.7071f, 0f), data.GetCurDirect(new Vector3(2.2f, 1f, 0f), out vtRight), new Vector3Comparer());
        // A point by the other path takes the other path's way
        Assert.Equal(new Vector3(0f, 0f, -1f), data.GetCurDirect(new Vector3(1f, 0f, -5.8f), out vtRight), new Vector3Comparer());
        // The height difference does not stop (1,2,-9) from matching (1,0,-6), the other path's
        // last point.
        Assert.Equal(new Vector3(1f, 0f, -6f), data.GetNearestPoint(new Vector3(1f, 2f, -9f)), new Vector3Comparer());
        // Resetting to world (1,0,-3) makes the other path current. That is why the count is its 4
        // points and the index is 2, the position of (3,0,1).
        data.ResetCurPoint(new Vector3(1f, 0f, -3f));
        Assert.Equal(4, data.GetPointCount());
        Assert.Equal(2, data.m_iCurPoint);
    }

    [Fact]
    public void ForkLaysBothBranchesAndNextPointStopsAtThePieceEnd()
    {
        NormalLevel();
        GameScene.Build();
        // Gives the fork's prefab two exits, 10 to each side of the centre and 20 ahead.
        GameScene.RegisterPiece(CommonData.DOUBLE_EXIT_PIPE_INDEX, new Vector3(-10f, 0f, 20f), new Vector3(10f, 0f, 20f));
        Transform trsPlayer = Player.GetInstance().transform;
        // Drops the ToolProductor made by Build so the next line sets up a fresh one for this id
        // array.
        ToolProductor.Destroy();
        // A fork, a piece on each exit, the left branch closed, one more piece on the right
        int[] arrId = { 0, CommonData.DOUBLE_EXIT_PIPE_INDEX, 1, 7, CommonData.INVALID_PIPE_ID, 17 };
        ToolProductor.Instance.AllocationTool(arrId, 1);
        PipeMgr pipeMgr = new PipeMgr(0, arrId, EuSceneType.eu_scene_city);
        pipeMgr.CreateNextPipe(2);

        // Array indices 2 and 3 hang off the two exits, so both are on layer 2. On layer 3 the
        // left branch's INVALID_PIPE_ID at index 4 lays nothing, which leaves only index 5.
        Assert.Equal(new[] { 2, 3 }, pipeMgr.m_dictPipeIndexOfLayerData[2].GetPipeIdList());
        Assert.Equal(new[] { 5 }, pipeMgr.m_dictPipeIndexOfLayerData[3].GetPipeIdList());
        // Index 5 follows the right branch, so it stays at x=10.
        Assert.Equal(new Vector3(10f, 0f, 50f), Piece(pipeMgr, 5).position);

        // Along a piece point by point, then at its last point it stays there
        trsPlayer.position = new Vector3(10f, -2f, 54f);
        pipeMgr.ResetCurPipeSlidePointIndex(5, 3);
        // The player is at z=54, so the next point handed back is the one at 50 + 7.96. Each call
        // then advances 3.98 in z.
        Assert.Equal(new Vector3(10f, -2f, 50f + 3.98f * 2), pipeMgr.GetNextPoint(5, 3), new Vector3Comparer());
        pipeMgr.GetNextPoint(5, 3);
        pipeMgr.GetNextPoint(5, 3);
        pipeMgr.GetNextPoint(5, 3);
        Assert.False(pipeMgr.ExistNextPoint(5));
        // After three more calls the index has reached the point at 50 + 19.9. With no point left,
        // the call returns that last point again.
        Assert.Equal(new Vector3(10f, -2f, 50f + 3.98f * 5), pipeMgr.GetNextPoint(5, 3), new Vector3Comparer());
    }

    /// <summary>
    /// Matches vectors within 0.001 so float rounding from rotations does not fail the asserts.
    /// </summary>
    class Vector3Comparer : IEqualityComparer<Vector3>
    {
        public bool Equals(Vector3 a, Vector3 b) { return (a - b).magnitude < 0.001f; }
        /// <summary>
        /// A tolerance match cannot be given a hash that agrees with it, so every vector gets the
        /// same hash and the decision falls to Equals.
        /// </summary>
        public int GetHashCode(Vector3 v) { return 0; }
    }
}
