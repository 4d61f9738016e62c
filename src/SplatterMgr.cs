/*
 * Keeps a pool of two Watermark prefab instances, parented under the GameMgr, and reuses them in
 * turn. ShowSplatter places, resets and activates the next one, except in VR mode. DisableSplatter
 * hides them all and restarts the cycle. The prefab must carry ScreenWaterFollow, and
 * GameMgr.Instance must exist before construction.
 */
using UnityEngine;

public class SplatterMgr
{

    GameObject[] m_arrSplatter;
    int m_iCurIndex;
    int iSplatterCount = 2;
    public SplatterMgr()
    {
        m_arrSplatter = new GameObject[iSplatterCount];
        Object gameObj = Resources.Load("Particle/Watermark", typeof(GameObject));
        GameMgr mgr = GameMgr.Instance;
        for (int i = 0; i < iSplatterCount; i++)
        {
            m_arrSplatter[i] = Object.Instantiate(gameObj) as GameObject;
            m_arrSplatter[i].transform.parent = mgr.transform;
            m_arrSplatter[i].SetActiveRecursively(false);
        }
        // Only the loaded asset reference is dropped, so the instances stay alive through the
        // unload.
        gameObj = null;
        Resources.UnloadUnusedAssets();
        m_iCurIndex = 0;
    }
    public void ShowSplatter(Vector3 pos)
    {
        if (ShiftSceneMgr.g_bVRMode)
            return;
        m_arrSplatter[m_iCurIndex].transform.localPosition = pos;
        m_arrSplatter[m_iCurIndex].GetComponent<ScreenWaterFollow>().Reset();
        m_arrSplatter[m_iCurIndex].SetActiveRecursively(true);
        // With two splatters the index goes 0, 1, 0, so a third call reuses the first splatter
        // even if it is still showing.
        m_iCurIndex = (m_iCurIndex + 1) % iSplatterCount;
    }
    public void DisableSplatter()
    {
        for (int i = 0; i < m_arrSplatter.Length; i++)
        {
            m_arrSplatter[i].SetActiveRecursively(false);
        }
        m_iCurIndex = 0;
    }
}
