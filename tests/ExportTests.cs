/*
 * Runs the designer export tools as the editor does, by adding their components to a built
 * hierarchy with a temporary folder as working directory, and checks the text written. The scene
 * tests copy that text under the test's base directory, let SceneMgr lay the level from it and
 * compare the placed objects with the exported ones. The last test checks the marker children
 * TestPipeData adds along a track mesh.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The designer tools, run as the editor runs them: on a built hierarchy, from the project folder.
/// </summary>
public class ExportTests : GameTest
{
    // Runs the tool with a temp folder as the project folder and gives back the file it wrote.
    static string RunInTemp(Action run, string file)
    {
        // The working directory is process-wide, so it is saved and put back; the tools' relative
        // Assets/Resources paths land in a fresh Guid-named folder.
        string strOld = Directory.GetCurrentDirectory();
        string strDir = Path.Combine(Path.GetTempPath(), "export-" + Guid.NewGuid());
        Directory.CreateDirectory(strDir);
        Directory.SetCurrentDirectory(strDir);
        try { run(); return File.ReadAllText(file); }
        finally { Directory.SetCurrentDirectory(strOld); Directory.Delete(strDir, true); }
    }

    /// <summary>
    /// For the default roots used here world and local positions are equal.
    /// </summary>
    static Transform Child(Transform parent, string name, Vector3 pos)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = pos;
        return go.transform;
    }

    [Fact]
    public void SceneExportIsLoadedBackBySceneMgr()
    {
        // The root's name reappears as the output path, plus .txt; child 0 is the pipe the
        // elements belong to.
        GameObject root = new GameObject("Data/SceneData/3_99");
        Transform trsPipe = Child(root.transform, "0", Vector3.zero);
        // The clone suffix is still recognised; lamp is expected to write no record.
        Child(trsPipe, "door(Clone)", new Vector3(1.5f, 2, -3)).localScale = new Vector3(2, 2, 2);
        Child(trsPipe, "hall", new Vector3(0, 0, 10)).eulerAngles = new Vector3(0, 90, 0);
        Child(trsPipe, "lamp", Vector3.one);
        string text = RunInTemp(() => root.AddComponent<SaveSceneData>(), "Assets/Resources/Data/SceneData/3_99.txt");
        // One record per element, ended by |: pipe 0, a number that differs by element (door 1,
        // hall 6), then position, Euler angles and scale, e.g. 1.5,2,-3 / 0,0,0 / 2,2, 2 for the
        // door.
        Assert.Equal("0,1,1.5,2,-3,0,0,0,2,2, 2|0,6,0,0,10,0,90,0,1,1, 1|", text);

        // Copied where the game reads level text at run time, so SceneMgr loads the exported text;
        // deleted in finally.
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Data", "SceneData", "3_99.txt");
        WriteFile.StoreData(file, text);
        try
        {
            CGameDataMgr.g_euPhoneConfig = EuPhoneConfiguration.eu_config_normal;
            GameMgr.g_euLevelType = EuLevelType.eu_normal_level;
            SceneMgr oSceneMgr = new SceneMgr(3, 99, new int[] { 1 });
            oSceneMgr.GenerateSceneElement(0, 12, new GameObject("NewComponent12").AddComponent<ComponentData>());
        }
        finally { File.Delete(file); }

        Transform trsLoaded = Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>()
            .First(t => t.name == "Data/SceneData/3_99").FindChild("0");
        // Two children, not three: lamp wrote no record. The hall is compared within a tolerance,
        // as its 90° turn goes through a quaternion and back.
        Assert.Equal(2, trsLoaded.childCount);
        Assert.StartsWith("door", trsLoaded.GetChild(0).name);
        Assert.Equal(new Vector3(1.5f, 2, -3), trsLoaded.GetChild(0).position);
        Assert.Equal(new Vector3(2, 2, 2), trsLoaded.GetChild(0).localScale);
        Assert.StartsWith("hall", trsLoaded.GetChild(1).name);
        Assert.True(Vector3.Distance(new Vector3(0, 0, 10), trsLoaded.GetChild(1).position) < 0.001f);
        Assert.True(Mathf.Abs(trsLoaded.GetChild(1).eulerAngles.y - 90) < 0.01f);
    }

    [Fact]
    public void CityAndGlacierExportsAreLaidWhenTheirLevelIsSetUp()
    {
        CGameDataMgr.g_euPhoneConfig = EuPhoneConfiguration.eu_config_normal;
        GameMgr.g_euLevelType = EuLevelType.eu_normal_level;
        // Scenes 1 and 4 each get one element with the same position, turn and scale, exported and
        // loaded in turn.
        string[,] arrLayout = { { "1", "lou_1" }, { "4", "polarBear" } };
        for (int i = 0; i < arrLayout.GetLength(0); i++)
        {
            GameObject root = new GameObject("Data/SceneData/" + arrLayout[i, 0] + "_99");
            Transform trsElem = Child(root.transform, arrLayout[i, 1], new Vector3(1.5f, 2, -3));
            trsElem.eulerAngles = new Vector3(0, 90, 0);
            trsElem.localScale = new Vector3(2, 2, 2);
            string text = RunInTemp(() => root.AddComponent<SaveSceneData>(), "Assets/Resources/Data/SceneData/" + arrLayout[i, 0] + "_99.txt");
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Data", "SceneData", arrLayout[i, 0] + "_99.txt");
            WriteFile.StoreData(file, text);
            // Constructing SceneMgr alone is expected to lay these elements, with no
            // GenerateSceneElement call.
            try { new SceneMgr(int.Parse(arrLayout[i, 0]), 99, new int[] { 0 }); }
            finally { File.Delete(file); }

            // Single also proves one clone per element; the exported original, named without
            // (Clone), is not matched.
            Transform trsLoaded = Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Single(t => t.name == arrLayout[i, 1] + "(Clone)");
            Assert.Equal(new Vector3(1.5f, 2, -3), trsLoaded.position);
            Assert.True(Mathf.Abs(trsLoaded.eulerAngles.y - 90) < 0.01f);
            Assert.Equal(new Vector3(2, 2, 2), trsLoaded.localScale);
        }
    }

    [Fact]
    public void ToolExportWritesOneRecordPerToolWithItsMaterialIndex()
    {
        GameObject root = new GameObject("7");
        // Names are four parts joined by _; the expected records keep parts 1, 3 and 4 and take
        // part 2 from the material: 0_0_12_1 with magnet becomes 0,3,12,1.
        string[,] arrTool = { { "0_0_12_1", "magnet" }, { "1_8_30_2", "diamond" }, { "2_1_40_0", "rock" } };
        for (int i = 0; i < arrTool.GetLength(0); i++)
        {
            // Cubes, so each tool has a renderer whose shared material can be named.
            GameObject tool = GameObject.CreatePrimitive(PrimitiveType.Cube);
            tool.name = arrTool[i, 0];
            tool.transform.parent = root.transform;
            tool.renderer.sharedMaterial = new Material((Shader)null) { name = arrTool[i, 1] };
        }
        string text = RunInTemp(() => root.AddComponent<SaveToolData>(), "Assets/Resources/Data/ToolData/7.txt");
        // The material, not the name, gives the index; a material that is no tool is left out.
        Assert.Equal("0,3,12,1|1,8,30,2|", text);
    }

    [Fact]
    public void TrackPointCheckMarksTheComputedPoints()
    {
        // All vertices sit at the origin except 6, 7, 11 and 15: -10 in z, -5 and +5 in x, -2 in
        // y.
        Vector3[] arrVert = new Vector3[16];
        arrVert[6] = new Vector3(0, 0, -10);
        arrVert[7] = new Vector3(-5, 0, 0);
        arrVert[11] = new Vector3(0, -2, 0);
        arrVert[15] = new Vector3(5, 0, 0);
        Mesh mesh = new Mesh();
        mesh.vertices = arrVert;
        GameObject piece = new GameObject("NewComponent0");
        // Offset 100 in x, so marks carry it: vertex 7's x of -5 puts left_1 at 95.
        piece.transform.position = new Vector3(100, 0, 0);
        piece.AddComponent<MeshFilter>().sharedMesh = mesh;
        piece.AddComponent<TestPipeData>();
        GameObject all = new GameObject("NewComponent0");
        all.AddComponent<MeshFilter>().sharedMesh = mesh;
        all.AddComponent<TestPipeData>().PrintValidPoint = false;
        // One Step starts both components, which then add their children.
        EngineHost.Step();

        // Edge points every 3.98 down z, both end vertices left out; one cube a vertex otherwise.
        Assert.Equal(6, piece.transform.childCount);
        // left_1 sits at z -7.96 = 2 × -3.98 and mid_0 at -3.98, at vertex 11's y of -2: mark i is
        // expected at z = -(i+1) × 3.98.
        Assert.True(Vector3.Distance(new Vector3(95, 0, -7.96f), piece.transform.FindChild("left_1").position) < 0.001f);
        Assert.True(Vector3.Distance(new Vector3(100, -2, -3.98f), piece.transform.FindChild("mid_0").position) < 0.001f);
        Assert.True(Vector3.Distance(new Vector3(105, 0, -7.96f), piece.transform.FindChild("right_1").position) < 0.001f);
        Assert.Equal(16, all.transform.childCount);
        Assert.Equal(new Vector3(5, 0, 0), all.transform.FindChild("cube 15").position);

        // The curving piece's marks run on along z past its widest point
        GameObject curve = new GameObject("NewComponent22");
        curve.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new Vector3[22] };
        curve.AddComponent<TestPipeData>();
        EngineHost.Step();
        Assert.True(curve.transform.FindChild("mid_6").position.z > curve.transform.FindChild("mid_5").position.z);
    }
}
