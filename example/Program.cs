using System;
using System.Linq;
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

        Console.WriteLine("> load StartScene");
        Application.LoadLevel("StartScene");
        // On a first run the tutorial finger comes at 1.9 s; start is pressed after it
        Frames(2.5f);
        foreach (string strName in args)
        {
            Console.WriteLine("> click " + strName);
            GameObject.Find(strName).SendMessage("OnClick");
            Frames(4f);
        }
        // A run started is played to its end, for at most 10 minutes
        for (int i = 0; i < 600 && m_oGame != null && m_oGame.m_euGameState != EU_GAME_STATE.enum_game_state_end; i++) Frames(1f);
        if (m_oGame != null) GameReport();
    }

    // Runs frames, printing the scene, the UI on top, the load and the game whenever they change
    static void Frames(float seconds)
    {
        for (float t = 0f; t < seconds; t += 1f / 60f)
        {
            EngineHost.Step();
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
