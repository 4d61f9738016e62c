using UnityEngine;

/// <summary>
/// Trigger under a LaserMove: as the player enters, the lasers switch on and aim at this trigger;
/// m_bTo marks the trigger on the far side from the player. Recovered, the laser goes back off.
/// </summary>
public class LaserTrigger : MonoBehaviour {

    public bool m_bTo;

    private LaserMove m_oLaserMove;

    void Awake() {
        m_oLaserMove = transform.parent.GetComponent<LaserMove>();
    }

    void OnTriggerEnter(Collider other) {
        if (other.gameObject.layer == 14) {
            m_oLaserMove.ActiveLaser(true, m_bTo, this);
        }
    }

    void OnDisable() {
        m_oLaserMove.ActiveLaser(false, m_bTo, this);
    }
}
