using UnityEngine;

/// <summary>
/// The game scene as the engine loads it: the pipe pieces, the player prefab and GameMgr.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Every piece: exit 20 on along +z from its entry point, which is 10 back of the root; pieces
    /// read by vertex walk (ids 1, 7, 17, 25) get five middle points 3.98 apart, 2 below the entry.
    /// The start point's exit is 10 on.
    /// </summary>
    public static void RegisterPieces()
    {
        GameObject start = new GameObject("ComponentStartPoint");
        Child(start, "PosEnd0", new Vector3(0f, 0f, 10f));
        EngineHost.RegisterPrefab(CommonData.arrPipePartName[0], start);
        for (int id = 1; id < CommonData.arrPipePartName.Length; id++)
        {
            RegisterPiece(id, new Vector3(0f, 0f, 20f));
        }
    }

    public static void RegisterPiece(int id, params Vector3[] arrExit)
    {
        string strName = CommonData.arrPipePartName[id].Substring(5);
        GameObject root = new GameObject(strName);
        Vector3 vtEntry = new Vector3(0f, 0f, -10f);
        GameObject model = Child(root, strName, vtEntry);
        model.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
        Child(root, "PosMid0", vtEntry);
        for (int i = 0; i < arrExit.Length; i++)
        {
            Child(root, "PosEnd" + i, vtEntry + arrExit[i]);
        }
        EngineHost.RegisterPrefab(CommonData.arrPipePartName[id], root);
        Vector3[] arrVert = new Vector3[1608];
        arrVert[6] = arrVert[14] = new Vector3(0f, 0f, -20f);
        arrVert[7] = new Vector3(-5f, 0f, 0f);
        arrVert[11] = new Vector3(0f, -2f, 0f);
        arrVert[15] = new Vector3(5f, 0f, 0f);
        Mesh mesh = new Mesh();
        mesh.vertices = arrVert;
        model.AddComponent<MeshFilter>().sharedMesh = mesh;
        model.AddComponent<ComponentData>();
    }

    public static GameObject Child(GameObject parent, string name, Vector3 localPos)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent.transform;
        obj.transform.localPosition = localPos;
        return obj;
    }

    /// <summary>
    /// Also the player and the warning board the obstacles use; the HUD is Hud.Build's.
    /// </summary>
    public static GameMgr Build()
    {
        RegisterPieces();
        PlayerPrefab.Register();
        WarnBoardPrefab.Register();
        ArtPrefabs.Build();
        return new GameObject("GameMgr").AddComponent<GameMgr>();
    }
}

/// <summary>
/// The smallest "Roler/Player" prefab Player works with, and the splatter it shows.
/// </summary>
public static class PlayerPrefab
{
    public static void Register()
    {
        GameObject player = new GameObject("Player");
        player.layer = 14;
        foreach (string strName in new[] { "SpeedLine", "SpeedDown", "Reverse", "Shield", "Magnet", "Shark" })
        {
            GameScene.Child(player, strName, Vector3.zero);
        }
        GameObject roler = GameScene.Child(player, "Roler", Vector3.zero);
        foreach (string strName in new[] { "Carrier", "Head", "Back", "Chest", "LeftFoot", "RightFoot" })
        {
            GameScene.Child(roler, strName, Vector3.zero);
        }
        GameObject water = new GameObject("Watermark");
        EngineHost.RegisterPrefab("Particle/Watermark", water);
        water.AddComponent<ScreenWaterFollow>();
        EngineHost.RegisterPrefab("Roler/Player", player);
        player.AddComponent<Rigidbody>();
        player.AddComponent<BoxCollider>();
        player.transform.FindChild("Magnet").gameObject.AddComponent<MeshRenderer>();
        player.transform.FindChild("Shark").gameObject.AddComponent<MeshRenderer>();
        Animation animation = roler.AddComponent<Animation>();
        foreach (string strClip in new[] { "slideidle", "left", "right", "swim", "fall", "fly", "flyEnd", "thirdRunIdle" })
        {
            animation.AddClip(new AnimationClip { length = 1f }, strClip);
        }
        RolerAnimation anim = roler.AddComponent<RefrigeratorAnimControl>();
        anim.m_oRenderRoler = roler.AddComponent<MeshRenderer>();
        anim.m_objCarrier = roler.transform.FindChild("Carrier").gameObject;
        anim.m_objHead = roler.transform.FindChild("Head").gameObject;
        anim.m_objBack = roler.transform.FindChild("Back").gameObject;
        anim.m_objChest = roler.transform.FindChild("Chest").gameObject;
        anim.m_objLeftFoot = roler.transform.FindChild("LeftFoot").gameObject;
        anim.m_objRightFoot = roler.transform.FindChild("RightFoot").gameObject;
        player.AddComponent<Player>();
    }
}

/// <summary>
/// The scene's PrefabMgr with blank ornaments and carriers; the first-level carriers it trims have
/// the children it looks into.
/// </summary>
public static class ArtPrefabs
{
    static GameObject Blank(string name, params string[] children)
    {
        GameObject go = UIPrefabs.Tree(name, children);
        EngineHost.RegisterPrefab("Art/" + name, go);
        return go;
    }

    public static PrefabMgr Build()
    {
        PrefabMgr mgr = new GameObject("PrefabMgr").AddComponent<PrefabMgr>();
        mgr.m_ornamentWing = Blank("Wing");
        mgr.m_ornamentSharkFin = Blank("SharkFin");
        mgr.m_ornamentFeets = Blank("Feets");
        mgr.m_ornamentGoldBag = Blank("GoldBag");
        mgr.m_ornamentCape = Blank("Cape");
        mgr.m_ornamentHat = Blank("Hat");
        mgr.m_hatLeftTassel = Blank("HatLeftTassel");
        mgr.m_hatRightTassel = Blank("HatRightTassel");
        mgr.m_ornamentHair = Blank("Hair");
        mgr.m_CarrierSwimRing = Blank("SwimRing");
        mgr.m_CarrierSwinRing2 = Blank("SwimRing2");
        mgr.m_CarrierSurfboard = Blank("Surfboard");
        mgr.m_CarrierSurfboard2 = Blank("Surfboard2");
        mgr.m_CarrierIron = Blank("Iron", "iron3_mesh");
        mgr.m_CarrierIron.transform.FindChild("iron3_mesh").gameObject.AddComponent<MeshRenderer>();
        mgr.m_CarrierFish = Blank("Fish", "joint23/crown_mesh", "joint23/joint25/joint26/joint27/ring1_mesh", "joint23/joint25/joint26/joint27/joint28/ring2_mesh");
        mgr.m_CarrierFish.transform.FindChild("joint23").gameObject.AddComponent<MeshRenderer>();
        mgr.m_CarrierShell = Blank("Shell", "shell_a_mesh/pearl1_mesh", "shell_a_mesh/pearl2_mesh");
        mgr.m_CarrierRaft = Blank("raft", "raft1_mesh");
        return mgr;
    }
}

/// <summary>
/// The warning board "Obstacle/17" whose plates light up ahead of an obstacle.
/// </summary>
public static class WarnBoardPrefab
{
    public static void Register()
    {
        GameObject board = new GameObject("Board");
        GameScene.Child(board, "Top", Vector3.zero);
        GameScene.Child(board, "Mid", Vector3.zero);
        EngineHost.RegisterPrefab("Obstacle/" + (int)CityPipe.elem_WarnBoard, board);
        board.AddComponent<WarnBoard>();
    }
}

/// <summary>
/// The game scene's HUD (GameControlUI and what it looks into, the bucket's ink) and its camera.
/// </summary>
public static class Hud
{
    static GameObject Add(GameObject parent, string name, params System.Type[] arrType)
    {
        GameObject obj = GameScene.Child(parent, name, Vector3.zero);
        foreach (System.Type t in arrType)
        {
            obj.AddComponent(t);
        }
        return obj;
    }

    public static GameControlUI Build()
    {
        GameObject icon = new GameObject("PropIcon");
        Add(icon, "Life", typeof(UISprite));
        Add(icon, "Sprite", typeof(UISprite));
        EngineHost.RegisterPrefab("UI/PropIcon", icon);
        icon.AddComponent<UISprite>();
        GameObject camera = new GameObject("Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraFollow>();
        GameObject hud = new GameObject("GameControlUI");
        GameObject combo = Add(hud, "Combo", typeof(TweenScale));
        for (int i = 1; i <= 3; i++)
        {
            Add(Add(combo, "Combo" + i, typeof(UISprite)), "LabCombo", typeof(UILabel), typeof(TweenScale));
        }
        GameObject debris = Add(hud, "Debris");
        Add(debris, "LabelProgress", typeof(UILabel));
        Add(debris, "SpriteProgress", typeof(UISprite));
        Add(Add(debris, "rewardIcon", typeof(UISprite)), "Label", typeof(UILabel));
        Add(debris, "SpriteLeftIcon", typeof(TweenScale));
        Add(hud, "LabCountDown", typeof(UILabel));
        Add(hud, "SpritePingpong", typeof(UISprite));
        Add(hud, "Reverse");
        Add(hud, "QTEClick");
        Add(hud, "BallWarning");
        Add(hud, "PropIcon");
        Add(hud, "SprayInk", typeof(UISprite), typeof(SprayInk));
        return hud.AddComponent<GameControlUI>();
    }
}

/// <summary>
/// The screens on the way from the title to a level and back: the title (with its exit dialog and VR
/// hint), its tutorial finger, level select, the loading screen and the end screen.
/// </summary>
public static class UIPrefabs
{
    /// <summary>
    /// An object with the given child paths ("a/b"), as a scene object.
    /// </summary>
    public static GameObject Tree(string name, params string[] children)
    {
        GameObject root = new GameObject(name);
        foreach (string c in children)
        {
            Transform p = root.transform;
            foreach (string part in c.Split('/'))
            {
                Transform t = p.FindChild(part);
                if (t == null) { t = new GameObject(part).transform; t.parent = p; }
                p = t;
            }
        }
        return root;
    }

    public static GameObject Prefab(string path, params string[] children)
    {
        GameObject go = Tree(path.Substring(3), children);
        EngineHost.RegisterPrefab(path, go);
        return go;
    }

    public static T Add<T>(GameObject root, string child) where T : Component
    {
        return (child == null ? root.transform : root.transform.FindChild(child)).gameObject.AddComponent<T>();
    }

    public static void Title()
    {
        GameObject ui = Prefab("UI/FirstUI", "BtnStart", "BtnSet", "BtnMoregame/SpriteHint", "BtnVRPlay");
        foreach (string b in new[] { "BtnStart", "BtnSet", "BtnMoregame", "BtnVRPlay" }) Add<TweenScale>(ui, b);
        Add<UISprite>(ui, "BtnMoregame/SpriteHint");
        Add<FirstUI>(ui, null);
        GameObject noBtn = Prefab("UI/FirstUINoBtn", "Container/TextureWaterDown", "Container/TextureTitle", "Container/TextureTitleTail");
        Add<TweenPosition>(noBtn, "Container/TextureTitle");
        Add<TweenPosition>(noBtn, "Container/TextureTitleTail");
        Add<ExitUI>(Prefab("UI/ExitUI", "BtnOK", "BtnCancel"), null);
        Add<VRNoSupportHintUI>(Prefab("UI/VRNoSupportHintUI", "BtnOK"), null);
    }

    public static void Tutorial()
    {
        GameObject p = Prefab("UI/TutorialUI", "Finger", "LabelRotate");
        Add<UILabel>(p, "LabelRotate");
        Add<TutorialUI>(p, null);
    }

    /// <summary>
    /// Level1 to Level40 and the online reward button.
    /// </summary>
    public static void SelectLevel()
    {
        string[] arrChild = new string[43];
        for (int i = 0; i < 40; i++) arrChild[i] = "Level" + (i + 1);
        arrChild[40] = "BtnRewardInLine/SpriteIcon";
        arrChild[41] = "BtnRewardInLine/LabelTime";
        arrChild[42] = "BtnRewardInLine/SpriteHint";
        GameObject p = Prefab("UI/SelectLevelUI", arrChild);
        Add<UISprite>(p, "BtnRewardInLine/SpriteIcon");
        Add<UILabel>(p, "BtnRewardInLine/LabelTime");
        Add<SelectLevelUI>(p, null);
    }

    /// <summary>
    /// The end screen: its buttons and, for each goal, its label and the mark shown when met.
    /// </summary>
    public static void End()
    {
        GameObject p = Prefab("UI/EndUI", "BtnOK", "BtnRate", "LabelTask1", "LabelTask2", "LabelTask3", "Complete1", "Complete2", "Complete3");
        for (int i = 1; i <= 3; i++) Add<UILabel>(p, "LabelTask" + i);
        Add<EndUI>(p, null);
    }

    /// <summary>
    /// "Follow" runs from x -100 to 100 as the load goes.
    /// </summary>
    public static void Loading()
    {
        GameObject p = Prefab("UI/LoadingUI", "Follow");
        p.transform.FindChild("Follow").localPosition = new Vector3(-100f, 0f, 0f);
        Add<LoadingUI>(p, null);
    }
}

/// <summary>
/// The debug picker's scene: SelectUI with its five lists (items "Roler_1".., "Carry_1"..,
/// "Decor_1".., "Level_1".., "Scene_1"..) and the tuning screen DataAdjust, hidden, each holding
/// the other.
/// </summary>
public static class PickerScene
{
    public static void Build()
    {
        GameObject select = UIPrefabs.Tree("SelectUI", "txtCarrier", "txtDecorate", "txtRoler", "txtLevelNum", "txtScene", "BtnStart", "BtnEndless");
        foreach (string s in new[] { "txtCarrier", "txtDecorate", "txtRoler", "txtLevelNum", "txtScene" }) UIPrefabs.Add<UILabel>(select, s);
        List("RolerScrollView", "Roler_", 5, select);
        List("CarrierScrollView", "Carry_", 7, select);
        List("DecorateScrollView", "Decor_", 7, select);
        List("LevelScrollView", "Level_", 10, select);
        List("SceneScrollView", "Scene_", 4, select);
        string[] arrLabel = { "LabelName", "LabelMinSpeed", "LabelNormalSpeed", "LabelMaxSpeed", "LabelTimeFactor",
            "LabelMinRotateAce", "LabelMaxRotateAce", "LabelRunAce", "LabelInitAce", "LabelDownForce" };
        GameObject adjust = UIPrefabs.Tree("DataAdjust", "BtnStart", "BtnAdd", "BtnSub", "BtnBack");
        foreach (string s in arrLabel) GameScene.Child(adjust, s, Vector3.zero).AddComponent<UILabel>();
        adjust.SetActiveRecursively(false);
        adjust.AddComponent<DataAdjust>().objSelectUI = select;
        select.AddComponent<SelectUI>().m_objDataAdjustUI = adjust;
    }

    static void List(string name, string item, int count, GameObject parent)
    {
        GameObject view = GameScene.Child(parent, name, Vector3.zero);
        view.AddComponent<UIScrollView>();
        GameObject grid = GameScene.Child(view, "Grid", Vector3.zero);
        for (int i = 1; i <= count; i++) GameScene.Child(grid, item + i, Vector3.zero).AddComponent<UIDragScrollView>();
    }
}
