using UnityEngine;

/// <summary>
/// Pool of the danger markers that ice and coconut obstacles lay on the track below them
/// (prefab Scene/RevealDanger).
/// </summary>
public class RevealDangerMgr
{
    private static RevealDangerMgr m_oInstance;

    private CScenePool m_oPool = new CScenePool(new string[] { "Scene/RevealDanger" });

    public static RevealDangerMgr Instance
    {
        get
        {
            if (m_oInstance == null)
            {
                m_oInstance = new RevealDangerMgr();
            }
            return m_oInstance;
        }
    }

    public static void Destroy()
    {
        m_oInstance = null;
    }

    public GameObject Pop()
    {
        return m_oPool.Pop(0);
    }

    public void Push(GameObject objRevealDanger)
    {
        m_oPool.Push(objRevealDanger, 0);
    }
}
