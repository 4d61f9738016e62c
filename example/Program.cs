using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The engine's part: registers the scenes and the prefabs their code looks into, loads the start
/// scene, runs frames and clicks the buttons named on the command line, printing what changes.
/// </summary>
public static class Program
{
    static string m_strStatus;
    static GameMgr m_oGame;
    static int m_iStep;

    public static void Main(string[] args)
    {
        UIPrefabs.Title();
        UIPrefabs.Tutorial();
        UIPrefabs.SelectLevel();
        UIPrefabs.Loading();
        UIPrefabs.End();
        EngineHost.RegisterScene("StartScene", () => new GameObject("StartSceneGameMgr").AddComponent<StartSceneGameMgr>());
        EngineHost.RegisterScene(CommonData.SHIFT_SCENE_NAME, () => new GameObject("ShiftSceneMgr").AddComponent<ShiftSceneMgr>());
        EngineHost.RegisterScene("GameScene", () => { Hud.Build(); GameScene.Build(); });

        // The debug picker's scene is loaded instead of the start scene when the first argument names it
        EngineHost.RegisterScene("SelectScene", PickerScene.Build);
        string strScene = args.Length > 0 && args[0] == "SelectScene" ? "SelectScene" : "StartScene";
        Console.WriteLine("> load " + strScene);
        Application.LoadLevel(strScene);
        // On a first run the tutorial finger comes at 1.9 s; start is pressed after it unless a number
        // (seconds) sets the wait before the next argument. Escape presses the back key; Relaunch
        // starts the game again on its saved data; TutorialDone saves the tutorial as done and relaunches.
        float fWait = 2.5f;
        foreach (string strName in args.Skip(strScene == "StartScene" ? 0 : 1))
        {
            float fArg;
            if (float.TryParse(strName, NumberStyles.Float, CultureInfo.InvariantCulture, out fArg)) { fWait = fArg; continue; }
            Frames(fWait);
            fWait = 4f;
            if (strName == "Escape") { Console.WriteLine("> press Escape"); EngineHost.PressKey(KeyCode.Escape); }
            else if (strName == "Relaunch") Relaunch();
            else if (strName == "TutorialDone") { PlayerPrefs.SetInt(CommonData.TUTORIAL_STEP, (int)EuTutorialTask.eu_default); Relaunch(); }
            else { Console.WriteLine("> click " + strName); GameObject.Find(strName).SendMessage("OnClick"); }
        }
        Frames(fWait);
        // A run started is played to its end, for at most 10 minutes
        for (int i = 0; i < 600 && m_oGame != null && m_oGame.m_euGameState != EU_GAME_STATE.enum_game_state_end; i++) Frames(1f);
        if (m_oGame != null) GameReport();
    }

    // Runs frames, printing the scene, the UI on top, the load and the game whenever they change
    static void Frames(float seconds)
    {
        for (float t = 0f; t < seconds; t += 1f / 60f)
        {
            if (EngineHost.QuitCalled) { Console.WriteLine("> the game quit"); Environment.Exit(0); }
            EngineHost.Step();
            int iStep = PlayerPrefs.GetInt(CommonData.TUTORIAL_STEP);
            if (iStep != m_iStep) { Console.WriteLine("  saved tutorial step: " + (EuTutorialTask)iStep); m_iStep = iStep; }
            string strStatus = "scene " + Application.loadedLevelName + ", top UI " + UIMgr.Instance.m_euTopUI;
            if (Application.loadedLevelName == CommonData.SHIFT_SCENE_NAME)
            {
                strStatus += ", loading bar at x " + LoadingUI.Instance.transform.FindChild("Follow").localPosition.x.ToString("F0") + " of -100..100";
            }
            if (GameMgr.Instance != null)
            {
                GameObject objCount = GameObject.Find("LabCountDown");
                strStatus += ", game " + GameMgr.Instance.m_euGameState + (objCount == null ? "" : " " + objCount.GetComponent<UILabel>().text);
            }
            Object[] arrBtn = Object.FindObjectsOfType(typeof(BaseButton));
            if (arrBtn.Length > 0)
            {
                strStatus += ", buttons " + string.Join(" ", arrBtn.Select(b => ((BaseButton)b).name));
            }
            if (strStatus != m_strStatus)
            {
                Console.WriteLine(string.Format("[{0:F2} s] {1}", Time.realtimeSinceStartup, strStatus));
                m_strStatus = strStatus;
            }
            if (GameMgr.Instance != m_oGame)
            {
                m_oGame = GameMgr.Instance;
                GameReport();
            }
        }
    }

    // A second launch: the game's singletons start afresh, its saved data (PlayerPrefs) stays
    static void Relaunch()
    {
        m_iStep = PlayerPrefs.GetInt(CommonData.TUTORIAL_STEP);
        Console.WriteLine("> relaunch, saved tutorial step: " + (EuTutorialTask)m_iStep);
        ClearSingletons();
        Application.LoadLevel("StartScene");
    }

    // Every singleton of the game (a static field of its own class) back to null, as in a new process
    public static void ClearSingletons()
    {
        foreach (Type t in typeof(GameMgr).Assembly.GetTypes())
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (f.FieldType == t && !f.IsLiteral && !f.IsInitOnly && !t.ContainsGenericParameters) f.SetValue(null, null);
            }
        }
    }

    // What GameMgr set up: the state, the live track pieces (each has an exit), the player (its speed and
    // carrier), the props
    static void GameReport()
    {
        GameObject[] arrLive = Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Where(o => o.name.EndsWith("(Clone)")).ToArray();
        Console.WriteLine("  game: " + m_oGame.m_euGameState + ", " + GameMgr.g_euSceneType + " level " + SelectLevelUI.g_SelectLevelId);
        Console.WriteLine("  track pieces live: " + string.Join(", ", arrLive.Where(o => o.transform.FindChild("PosEnd0") != null)
            .Select(o => o.name + " at " + o.transform.position + " entry " + (o.transform.FindChild("PosMid0") ?? o.transform).position + " exit " + o.transform.FindChild("PosEnd0").position)));
        GameObject objCarrier = Player.GetInstance().GetComponentInChildren<RolerAnimation>().m_objCarrier;
        Console.WriteLine("  player at " + Player.GetInstance().transform.position + ", speed " + Player.GetInstance().m_oControlSlide.Speed.ToString("F1")
            + ", carrier " + (objCarrier == null ? "none" : objCarrier.name));
        Console.WriteLine("  props: " + string.Join(", ", arrLive.Where(o => o.transform.FindChild("PosEnd0") == null && o.name != "PropIcon(Clone)")
            .GroupBy(o => o.name).Select(g => g.Key + " x" + g.Count())));
        if (EndUI.Instance == null) return;
        Player player = Player.GetInstance();
        Console.WriteLine("  run: " + player.CoinCount + " coins, " + player.m_iDiamondsCount + " diamonds; saved totals: " + PlayerPrefs.GetInt("CoinCount") + " coins, " + PlayerPrefs.GetInt("DiamondCount") + " diamonds");
        for (int i = 1; i <= 3; i++)
        {
            Transform trsEnd = EndUI.Instance.transform;
            Console.WriteLine("  goal " + i + ": " + trsEnd.FindChild("LabelTask" + i).GetComponent<UILabel>().text + (trsEnd.FindChild("Complete" + i).gameObject.active ? " (met)" : " (not met)"));
        }
    }
}
