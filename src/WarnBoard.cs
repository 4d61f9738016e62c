using UnityEngine;

/// <summary>
/// Warning board before a pipe: lights its "Top" plate, its "Mid" plate, or both for an obstacle.
/// </summary>
public class WarnBoard : MonoBehaviour {

    private GameObject m_objTop;

    private GameObject m_objMid;

    void Awake() {
        m_objTop = transform.FindChild("Top").gameObject;
        m_objMid = transform.FindChild("Mid").gameObject;
    }

    public void ShowBoard(bool bExistObstacle, bool bTopLight, bool bMidLight) {
        m_objTop.active = bExistObstacle || bTopLight;
        m_objMid.active = bExistObstacle || bMidLight;
    }
}
