using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pickups of the track: each piece gets a row of coins and, by the level, one prop bubble; in
/// endless runs also a debris. They are laid with the piece and taken back when the piece goes.
/// </summary>
public class ToolProductor
{
    private static ToolProductor m_oInstance;
    // The debris pool comes after the props' pools
    private static readonly int g_iDebrisPool = CommonData.m_strPropPath.Length;

    private CPropFactory[] m_arrPool;
    // Prop per pipe index, an index of CommonData.m_strPropPath; 0 (the coin) means none
    private List<int> m_listTool = new List<int>();
    private Dictionary<int, List<Elem>> m_dictUsingTool = new Dictionary<int, List<Elem>>();

    public static ToolProductor Instance
    {
        get
        {
            if (m_oInstance == null)
            {
                m_oInstance = new ToolProductor();
            }
            return m_oInstance;
        }
    }

    private ToolProductor()
    {
        m_arrPool = new CPropFactory[g_iDebrisPool + 1];
        for (int i = 0; i < g_iDebrisPool; i++)
        {
            m_arrPool[i] = new CPropFactory(CommonData.m_strPropPath[i]);
        }
        m_arrPool[g_iDebrisPool] = new CPropFactory("Tool/Debris");
    }

    public static void Destroy()
    {
        m_oInstance = null;
    }

    /// <summary>
    /// Allots a prop to each of the next pieces; level n draws from the first n paths, so level 1
    /// has coins only and props come in as the levels go on.
    /// </summary>
    public void AllocationTool(int[] pipeNum, int level)
    {
        for (int i = 0; i < pipeNum.Length; i++)
        {
            m_listTool.Add(Random.Range(0, Mathf.Min(level, g_iDebrisPool)));
        }
    }

    /// <summary>
    /// Coins on every fourth middle point, the prop halfway along the piece, the endless runs'
    /// debris at its first point.
    /// </summary>
    public void CreateTool(int pipeIndex, ComponentData data)
    {
        List<Elem> listTool = new List<Elem>();
        int iCount = data.GetPointCount();
        for (int i = 2; i < iCount; i += 4)
        {
            listTool.Add(Place(0, data.GetPoint(i)));
        }
        if (m_listTool[pipeIndex] > 0)
        {
            listTool.Add(Place(m_listTool[pipeIndex], data.GetPoint(iCount / 2)));
        }
        if (GameMgr.g_euLevelType == EuLevelType.eu_endless_level)
        {
            listTool.Add(Place(g_iDebrisPool, data.GetPoint(0)));
        }
        m_dictUsingTool.Add(pipeIndex, listTool);
    }

    public void RecoverTool(int pipeIndex)
    {
        List<Elem> listTool;
        if (!m_dictUsingTool.TryGetValue(pipeIndex, out listTool))
        {
            return;
        }
        foreach (Elem elem in listTool)
        {
            m_arrPool[elem.m_iobjIndex].Push(elem.m_obj);
        }
        m_dictUsingTool.Remove(pipeIndex);
    }

    private Elem Place(int tool, Vector3 point)
    {
        return new Elem(tool, m_arrPool[tool].Pop(point + Vector3.up * 3f));
    }
}
