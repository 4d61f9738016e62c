/*
 * Keeps a child ball hidden until something on layer 14 enters the trigger, then shows a warning,
 * recentres the ball and starts it two seconds later. Reset is registered with GameMgr so that the
 * run flag and the ball can return to their start state.
 */
using UnityEngine;

public class BallTrigger : MonoBehaviour {

    private bool m_bTriggerRun;

    private GameObject m_objBall;

    private ObsBall m_oBall;

    void Awake() {
        m_objBall = transform.FindChild("Ball").gameObject;

        m_oBall = m_objBall.GetComponent<ObsBall>();
    }

    void OnEnable() {
        m_objBall.SetActiveRecursively(false);
    }

    void OnTriggerEnter(Collider other) {
        if (other.gameObject.layer == 14) {
            GameMgr.Instance.AddEventDelegate(Reset);

            GameControlUI.Instance.ActiveBallWarning();

            m_objBall.transform.localPosition = Vector3.zero;

            Invoke("ActiveBall", 2f);
        }
    }

    private void Reset() {
        m_bTriggerRun = false;
        m_oBall.Reset();

    }

    private void ActiveBall() {
        // Overlapping entries within one run schedule extra calls, and those calls return here.
        if (m_bTriggerRun) return;

        m_bTriggerRun = true;
        m_objBall.SetActiveRecursively(true);
        m_oBall.Trigger();
    }

    void OnDisable() {
        m_bTriggerRun = false;
    }

}
