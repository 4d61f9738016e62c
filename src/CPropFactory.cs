using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pool of clones of one prefab: Pop reuses a pushed clone or makes a new one.
/// </summary>
public class CPropFactory
{
    protected string m_strClonePath;
    private GameObject m_objPrefab;
    private Stack<GameObject> m_stackFree = new Stack<GameObject>();

    public CPropFactory(string path)
    {
        m_strClonePath = path;
        m_objPrefab = Resources.Load(path, typeof(GameObject)) as GameObject;
    }

    public CPropFactory(GameObject prefab)
    {
        m_strClonePath = prefab.name;
        m_objPrefab = prefab;
    }

    public GameObject Pop()
    {
        return Pop(m_objPrefab.transform.position);
    }

    /// <summary>
    /// The clone is placed before it wakes, so its OnEnable sees where it is.
    /// </summary>
    public GameObject Pop(Vector3 position)
    {
        if (m_stackFree.Count == 0)
        {
            return Object.Instantiate(m_objPrefab, position, m_objPrefab.transform.rotation) as GameObject;
        }
        GameObject obj = m_stackFree.Pop();
        obj.transform.position = position;
        obj.SetActiveRecursively(true);
        return obj;
    }

    public void Push(GameObject obj)
    {
        obj.SetActiveRecursively(false);
        m_stackFree.Push(obj);
    }

    public void Clear()
    {
        foreach (GameObject obj in m_stackFree)
        {
            Object.Destroy(obj);
        }
        m_stackFree.Clear();
    }
}
