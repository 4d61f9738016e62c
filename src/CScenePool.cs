using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pools of scene objects, one stack a prefab path; the index is the element id of the layouts.
/// </summary>
public class CScenePool
{
    private string[] m_arrPath;
    private Stack<GameObject>[] m_arrPool;

    public CScenePool(string[] arrPath)
    {
        m_arrPath = arrPath;
        m_arrPool = new Stack<GameObject>[arrPath.Length];
        for (int i = 0; i < arrPath.Length; i++)
        {
            m_arrPool[i] = new Stack<GameObject>();
        }
    }

    /// <summary>
    /// Null for an id without a prefab path.
    /// </summary>
    public GameObject Pop(int index)
    {
        if (index < 0 || index >= m_arrPath.Length)
        {
            return null;
        }

        if (m_arrPool[index].Count > 0)
        {
            GameObject obj = m_arrPool[index].Pop();
            obj.SetActiveRecursively(true);
            return obj;
        }

        return Object.Instantiate(Resources.Load(m_arrPath[index], typeof(GameObject))) as GameObject;
    }

    public void Push(GameObject obj, int index)
    {
        // An obstacle hands its danger marker back as it is recovered
        IceTrigger iceTrigger = obj.GetComponent<IceTrigger>();
        if (iceTrigger != null)
        {
            iceTrigger.RecoverReveal();
        }
        CoconutCast coconutCast = obj.GetComponent<CoconutCast>();
        if (coconutCast != null)
        {
            coconutCast.RecoverRevealObject();
        }

        obj.SetActiveRecursively(false);
        m_arrPool[index].Push(obj);
    }
}
