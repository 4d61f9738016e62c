/*
 * Drops two child coconuts when something on layer 14 enters the trigger, the second 0.6 seconds
 * after the first. SetDangerReveal places a pooled danger marker on the pipe below the first
 * coconut one second later, and RecoverRevealObject returns it to the pool. m_bRecover records
 * that a marker was placed and is cleared once the marker is pushed back.
 */
using UnityEngine;

public class CoconutCast : BaseObstacle {

    private ObsCoconut[] arrCoconut;

    private GameObject m_objRevealDanger;

    private bool m_bRecover;

    protected override void Init() {
        m_objParent = gameObject;
        m_bCanCollideFly = true;

        m_bRecover = false;
    }

    void Awake() {
        arrCoconut = new ObsCoconut[2];

        int i = 0;
        // GetComponentInChildren returns this transform, and iterating it walks the direct
        // children. The array has room for two, so the object needs exactly two children named
        // CoconutObject.
        foreach (Transform trsfrm in GetComponentInChildren<Transform>()) {
            if (trsfrm.name.Equals("CoconutObject")) {
                arrCoconut[i++] = trsfrm.GetComponent<ObsCoconut>();
            }
        }
    }

    public void SetDangerReveal() {
        Invoke("DelaySetPos", 1f);
    }

    private void DelaySetPos() {
        if (CGameDataMgr.g_euPhoneConfig == EuPhoneConfiguration.eu_config_smallphone) {
            return;
        }

        RaycastHit hit;
		// Casts 50 units straight down from one unit above the first coconut, against pipe bodies
		// only.
		if (Physics.Raycast(arrCoconut[0].transform.position + Vector3.up, -Vector3.up, out hit, 50f, CommonData.layerMaskPipeBody)) {
            m_bRecover = true;

			m_objRevealDanger = RevealDangerMgr.Instance.Pop();
			m_objRevealDanger.transform.up = hit.normal;
			m_objRevealDanger.transform.position = hit.point;
		}
    }

    public void RecoverRevealObject() {
        if (m_bRecover) {
            if (m_objRevealDanger != null) {
                RevealDangerMgr.Instance.Push(m_objRevealDanger);
            }

            m_bRecover = false;
        }
    }

    void OnTriggerEnter(Collider other) {
        if (other.gameObject.layer == 14)
        {
            arrCoconut[0].BeginDown();

            Invoke("DownOtherCoconut", 0.6f);
        }
    }

    private void DownOtherCoconut() {
        arrCoconut[1].BeginDown();
    }

    protected override void InactiveMyself() {
        // Only the collider is turned off; the object and its coconuts stay active.
        Collider col = gameObject.GetComponent<Collider> ();

        if (col != null) {
            col.enabled = false;
        }
    }
}
