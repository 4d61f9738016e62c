/*
 * When something on layer 14 enters the trigger, starts the child Ice organ's fall and deactivates
 * itself, so it cannot fire again until it is reactivated. SetDangerReveal places a pooled danger
 * marker on the pipe below one second later, and RecoverReveal hands it back.
 */
using UnityEngine;

public class IceTrigger : MonoBehaviour {

    private ObsIceOrgan m_oObjIceOrgan;

    private GameObject objRevealDanger;

    void Awake() {
        m_oObjIceOrgan = transform.FindChild("Ice").GetComponent<ObsIceOrgan>();
    }

    void OnEnable() {

    }

    public void SetDangerReveal() {
        Invoke("DelaySetPos", 1f);
    }

    private void DelaySetPos() {
        if (CGameDataMgr.g_euPhoneConfig == EuPhoneConfiguration.eu_config_smallphone) {
            return;
        }

        RaycastHit hit;
		// Casts 20 units down from one unit above the trigger against pipe bodies. A miss places
		// no marker, so RecoverReveal then does nothing.
		if (Physics.Raycast(transform.position + Vector3.up, -Vector3.up, out hit, 20f, CommonData.layerMaskPipeBody)) {
			objRevealDanger = RevealDangerMgr.Instance.Pop();
			objRevealDanger.transform.up = hit.normal;
			objRevealDanger.transform.position = hit.point;
		}
    }

    void OnTriggerEnter(Collider other) {
        if (other.gameObject.layer == 14)
        {
            m_oObjIceOrgan.OnBeginFall();
            gameObject.active = false;
        }
    }

    public void RecoverReveal() {
        // The field is cleared, so a second call does not push the same marker into the pool again.
        if (objRevealDanger != null) {
            RevealDangerMgr.Instance.Push(objRevealDanger);
            objRevealDanger = null;
        }
    }

}
