using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Track without end: sections of random pieces. Each new section brings the next scene and
/// harder obstacles.
/// </summary>
public class EndlessModePipeMgr : PipeMgr
{
    private const int INIT_HEIGHT = 300;
    private const int SECTION_PIPE_NUM = 10;

    private List<int[]> m_listSection = new List<int[]>();

    public EndlessModePipeMgr()
        : base(INIT_HEIGHT, new int[0], GameMgr.g_euSceneType)
    {
    }

    /// <summary>
    /// When the roler enters the last piece of a section, the props of the next layer already
    /// come from the next scene, at the section's hardness.
    /// </summary>
    public override void CreateNextPipe(int pipeIndex)
    {
        base.CreateNextPipe(pipeIndex);

        SceneMgr oSceneMgr = GameMgr.Instance.SceneMgr;
        if ((pipeIndex + 1) % SECTION_PIPE_NUM != 0 || oSceneMgr == null)
        {
            return;
        }
        int iSection = (pipeIndex + 1) / SECTION_PIPE_NUM;
        m_euSceneType = (EuSceneType)((int)m_euSceneType % 4 + 1);
        GameMgr.g_euSceneType = m_euSceneType;
        oSceneMgr.ChangeScene((int)m_euSceneType - 1);
        oSceneMgr.ResetEndlessObstacleHard(m_listSection[iSection], iSection);
    }

    /// <summary>
    /// Adds a section of random pieces; the fork is left out, the first section opens with the
    /// start point. Pickups unlock as the sections go on.
    /// </summary>
    protected override bool AddPipeId()
    {
        int[] arrPipeId = new int[SECTION_PIPE_NUM];
        for (int i = 0; i < SECTION_PIPE_NUM; i++)
        {
            arrPipeId[i] = Random.Range(1, CommonData.arrPipePartName.Length - 1);
            if (arrPipeId[i] >= CommonData.DOUBLE_EXIT_PIPE_INDEX)
            {
                arrPipeId[i]++;
            }
        }
        if (m_listPipeId.Count == 0)
        {
            arrPipeId[0] = 0;
        }
        m_listPipeId.AddRange(arrPipeId);
        m_listSection.Add(arrPipeId);
        ToolProductor.Instance.AllocationTool(arrPipeId, m_listSection.Count);
        return true;
    }
}
