using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Endless-mode obstacles of one scene. Each section of the track names its pipe ids and its step
/// (ResetHard); a pipe of such an id gets a layout that Data/EndlessObstacleData picks for the
/// scene and hardness, or none, and a warning board.
/// </summary>
public class EndlessModeObstacleMgr
{
    // The table, shared by the scenes of a run
    private static EndlessObstacleDada g_oObstacleData;

    private EuSceneType m_euSceneType;
    private EuEndlessHard m_euHard = EuEndlessHard.eu_none;
    // Pipe ids of the section still waiting for their obstacle
    private List<int> m_listCandidatePipe = new List<int>();
    // Level layouts of this scene by level, and the one each pipe used
    private Dictionary<int, ScenePoolMgr> m_dictLevelObstacle = new Dictionary<int, ScenePoolMgr>();
    private Dictionary<int, ScenePoolMgr> m_dictUsing = new Dictionary<int, ScenePoolMgr>();
    // Warning boards of the pipes without a layout
    private ScenePoolMgr m_oBoardMgr;

    public EndlessModeObstacleMgr(EuSceneType sceneType)
    {
        m_euSceneType = sceneType;
        if (g_oObstacleData == null)
        {
            g_oObstacleData = new EndlessObstacleDada();
        }
        m_oBoardMgr = new ScenePoolMgr(Scene.GetObstaclePath());
    }

    public static void Destroy()
    {
        g_oObstacleData = null;
    }

    /// <summary>
    /// Step 1 is normal, 2 and on hard.
    /// </summary>
    public void ResetHard(int[] pipeList, int step)
    {
        m_listCandidatePipe = new List<int>(pipeList);
        m_euHard = (EuEndlessHard)Mathf.Min(step, (int)EuEndlessHard.eu_hard);
    }

    public void CreateObstacle(int pipeIndex, int pipeId, Transform trsPipe)
    {
        ScenePoolMgr mgr = m_oBoardMgr;
        bool bExistObs = false;
        DataItem item = null;
        if (m_listCandidatePipe.Remove(pipeId))
        {
            item = g_oObstacleData.GetObstacle(pipeId, m_euSceneType, m_euHard);
        }

        if (item != null)
        {
            if (!m_dictLevelObstacle.TryGetValue(item.m_iLevelNum, out mgr))
            {
                mgr = new ScenePoolMgr(Scene.GetObstaclePath(), Scene.GetObstacleFile(item.m_iSceneNum, item.m_iLevelNum));
                m_dictLevelObstacle.Add(item.m_iLevelNum, mgr);
            }
            mgr.CreateObstacleInEndless(item.m_iIndex, pipeId, trsPipe, pipeIndex, out bExistObs);
        }

        mgr.CreateWarningBoard(bExistObs, pipeIndex, pipeId, trsPipe, (int)CityPipe.elem_WarnBoard);
        m_dictUsing[pipeIndex] = mgr;
    }

    public void RecoverObstacle(int pipeIndex)
    {
        ScenePoolMgr mgr;
        if (m_dictUsing.TryGetValue(pipeIndex, out mgr))
        {
            mgr.RecoverObstacle(pipeIndex);
            m_dictUsing.Remove(pipeIndex);
        }
    }
}
