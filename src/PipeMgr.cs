using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lays the track piece after piece from Pipe pools and answers where the roler slides.
/// Pipe index is the place in the piece list; layer is the step along the track, and a fork piece
/// puts two pieces in the next layer. The roler's point on a piece is its ComponentData cursor.
/// </summary>
public class PipeMgr
{
    // Layers laid ahead of the roler's layer
    private const int PRE_CREATE_LAYER = 2;

    public Dictionary<int, LayerPipeIndex> m_dictPipeIndexOfLayerData = new Dictionary<int, LayerPipeIndex>();
    protected List<int> m_listPipeId;
    protected EuSceneType m_euSceneType;
    private List<int> m_listLayer = new List<int>();
    private Dictionary<int, GameObject> m_dictPipe = new Dictionary<int, GameObject>();
    private Pipe[] m_arrPool = new Pipe[CommonData.arrPipePartName.Length];
    private Queue<EndNode> m_queueEndNode = new Queue<EndNode>();
    private Transform m_trsfrmStart;

    public PipeMgr(int initHeight, int[] pipeNum, EuSceneType sceneType)
    {
        m_listPipeId = new List<int>(pipeNum);
        m_euSceneType = sceneType;
        m_trsfrmStart = new GameObject("PipeStart").transform;
        m_trsfrmStart.position = new Vector3(0f, initHeight, 0f);
        m_queueEndNode.Enqueue(new EndNode(0, m_trsfrmStart));
        CreateToLayer(PRE_CREATE_LAYER);
    }

    public Vector3 GetRolerInitPos()
    {
        return m_trsfrmStart.position;
    }

    public Vector3 GetRolerInitForward()
    {
        return m_trsfrmStart.forward;
    }

    public virtual void CreateNextPipe(int pipeIndex)
    {
        CreateToLayer(m_listLayer[pipeIndex] + PRE_CREATE_LAYER);
    }

    public void DeleteOldPipe(int pipeIndex)
    {
        GameObject objPipe;
        if (!m_dictPipe.TryGetValue(pipeIndex, out objPipe))
        {
            return;
        }
        m_dictPipe.Remove(pipeIndex);
        m_arrPool[m_listPipeId[pipeIndex]].Push(objPipe);
        ToolProductor.Instance.RecoverTool(pipeIndex);
    }

    /// <summary>
    /// Track forward and right at the piece's cursor; the start point gives its own axes.
    /// </summary>
    public Vector3 GetCurDirect(int index, int layer, out Vector3 right)
    {
        ComponentData data = GetCurComponentData(index);
        if (data == null)
        {
            right = m_trsfrmStart.right;
            return m_trsfrmStart.forward;
        }
        return data.GetCurDirect(out right);
    }

    /// <summary>
    /// Moves the piece's cursor on; at the piece's last point it stays there.
    /// </summary>
    public Vector3 GetNextPoint(int index, int layer)
    {
        ComponentData data = GetCurComponentData(index);
        if (ExistNextPoint(index))
        {
            data.m_iCurPoint++;
        }
        return data.GetPoint(data.m_iCurPoint);
    }

    public bool ExistNextPoint(int index)
    {
        ComponentData data = GetCurComponentData(index);
        return data != null && data.m_iCurPoint + 1 < data.GetPointCount();
    }

    public void ResetCurPipeSlidePointIndex(int index, int layer)
    {
        ComponentData data = GetCurComponentData(index);
        if (data != null)
        {
            data.ResetCurPoint(GetRolerPos());
        }
    }

    /// <summary>
    /// Null where the piece carries no track: no ComponentData, or a model that gave no points.
    /// </summary>
    public ComponentData GetCurComponentData(int index)
    {
        GameObject objPipe;
        if (!m_dictPipe.TryGetValue(index, out objPipe))
        {
            return null;
        }
        ComponentData data = objPipe.GetComponentInChildren<ComponentData>();
        return data != null && data.GetPointCount() > 0 ? data : null;
    }

    /// <summary>
    /// -1 where no laid piece carries track data (the start point, a closed end, a deleted piece).
    /// </summary>
    public int GetCurPipeId(int index)
    {
        ComponentData data = GetCurComponentData(index);
        return data == null ? -1 : data.m_iPipeId;
    }

    public Vector3 GetNearestPointToRoler(int pipeIndex)
    {
        ComponentData data = GetCurComponentData(pipeIndex);
        return data == null ? GetRolerInitPos() : data.GetNearestPoint(GetRolerPos());
    }

    /// <summary>
    /// Adds ids when the list runs out; a level's list is complete, so it adds none.
    /// </summary>
    protected virtual bool AddPipeId()
    {
        return false;
    }

    private void CreateToLayer(int layer)
    {
        while (m_queueEndNode.Count > 0 && m_queueEndNode.Peek().m_iLayer <= layer
            && (m_listLayer.Count < m_listPipeId.Count || AddPipeId()))
        {
            CreatePipe(m_queueEndNode.Dequeue());
        }
    }

    private void CreatePipe(EndNode node)
    {
        int index = m_listLayer.Count;
        int id = m_listPipeId[index];
        m_listLayer.Add(node.m_iLayer);
        // An invalid id closes this end of the track
        if (id == CommonData.INVALID_PIPE_ID)
        {
            return;
        }
        if (m_arrPool[id] == null)
        {
            m_arrPool[id] = new Pipe(CommonData.arrPipePartName[id]);
        }
        GameObject objPipe = m_arrPool[id].Pop();
        // The piece's entry point goes on the exit before it, facing along it; the start point,
        // with no entry point, enters at its root
        Transform trsfrmEntry = objPipe.transform.FindChild(CommonData.PIPE_ENTRY_POINT_NAME);
        if (trsfrmEntry == null)
        {
            trsfrmEntry = objPipe.transform;
        }
        objPipe.transform.rotation = node.m_trsfrmNext.rotation * Quaternion.Inverse(trsfrmEntry.rotation) * objPipe.transform.rotation;
        objPipe.transform.position += node.m_trsfrmNext.position - trsfrmEntry.position;
        m_dictPipe.Add(index, objPipe);
        if (!m_dictPipeIndexOfLayerData.ContainsKey(node.m_iLayer))
        {
            m_dictPipeIndexOfLayerData.Add(node.m_iLayer, new LayerPipeIndex());
        }
        m_dictPipeIndexOfLayerData[node.m_iLayer].Add(index);

        ComponentData data = GetCurComponentData(index);
        if (data != null)
        {
            data.m_iPipeId = id;
            ToolProductor.Instance.CreateTool(index, data);
        }

        // Each exit, two on a fork, is where a piece of the next layer begins
        Transform trsfrmEnd;
        for (int i = 0; (trsfrmEnd = objPipe.transform.FindChild("PosEnd" + i)) != null; i++)
        {
            m_queueEndNode.Enqueue(new EndNode(node.m_iLayer + 1, trsfrmEnd));
        }
    }

    private Vector3 GetRolerPos()
    {
        return Player.GetInstance().transform.position;
    }
}
