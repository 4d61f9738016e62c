/*
 * Each frame, aims two laser emitters at a LaserTrigger and stretches a trigger line between the
 * points where their beams meet the pipe. ActiveLaser switches the emitters, line and fire markers
 * on or off, stores the target and which side to aim from, and starts or stops the mask sound.
 * Update calls Scanning, which does nothing until ActiveLaser sets the scan flag.
 */
using UnityEngine;

public class LaserMove : MonoBehaviour {

    private Transform[] arrTrsfrmLaser;
    private bool m_bScann;

    private LaserTrigger m_oLaserTrigger;

    private bool m_bTo;

    private Transform m_trsTriggerLine;

    private Vector3 m_beginScale;
    private Vector3 m_bEndScale;

    private Transform m_trsLeftFire;
    private Transform m_trsRightFire;

    /// <summary>
    /// Finds the direct children by name. ActiveLaser relies on all three having been found, and on
    /// l1 and r1 existing under TriggerLine.
    /// </summary>
    void Start() {
        arrTrsfrmLaser = new Transform[2];
        foreach (Transform trsfrm in GetComponentInChildren<Transform>()) {
            if (trsfrm.name.Equals("WeaponSlotLeft")) {
                arrTrsfrmLaser[0] = trsfrm;
            } else if (trsfrm.name.Equals("WeaponSlotRight")) {
                arrTrsfrmLaser[1] = trsfrm;
            }else if (trsfrm.name.Equals("TriggerLine")) {
                m_trsTriggerLine = trsfrm;
            }
        }

        m_bScann = false;

        m_trsLeftFire = m_trsTriggerLine.FindChild("l1");

        m_trsRightFire = m_trsTriggerLine.FindChild("r1");

    }
	
	// Update is called once per frame
	void Update () {
        Scanning();
	}

    /// <summary>
    /// 复位的时候， 统一调用一下
    /// </summary>
    public void Reset() {
        // Each field is null-checked, so this can run before Start has found the children.
        m_bScann = false;
        if (m_trsTriggerLine != null) {
            m_trsTriggerLine.gameObject.SetActiveRecursively(false);
        }

        if (m_trsLeftFire != null) {
            m_trsLeftFire.gameObject.active = false;
        }

        if (m_trsRightFire != null) {
            m_trsRightFire.gameObject.active = false;
        }
    }

    public void ActiveLaser(bool bActive, bool bTo, LaserTrigger laserTrigger) {
        // i holds the array length and j is the counter, so both emitter slots are switched.
        for (int i = arrTrsfrmLaser.Length, j = 0; j < i; j++) {
            arrTrsfrmLaser[j].gameObject.SetActiveRecursively(bActive);
        }

        m_trsTriggerLine.gameObject.SetActiveRecursively(bActive);

        m_trsLeftFire.gameObject.active = bActive;
        m_trsRightFire.gameObject.active = bActive;

        m_bScann = bActive;
        m_oLaserTrigger = laserTrigger;

        m_bTo = bTo;

        if (bActive) {
            GameMgr.Instance.PlayAudio(EuAudioType.eu_mask);
        } else {
            GameMgr.Instance.StopAudio(EuAudioType.eu_mask);
        }
    }

    public void Scanning(){
        if (m_bScann) {
            // The second beam aims 0.8 units along or against StandRight from the trigger, so the
            // two beams land apart across the pipe.
            Vector3 right = Player.GetInstance().m_oControlSlide.StandRight;

            Vector3 posTo;
            // 玩家所在的一侧射线
            if (!m_bTo) {
                // The right emitter aims straight at the trigger, and the left one aims at the
                // point 0.8 units against StandRight. The other branch mirrors this.
                arrTrsfrmLaser[1].transform.forward = (m_oLaserTrigger.transform.position - arrTrsfrmLaser[1].transform.position).normalized;

                posTo = m_oLaserTrigger.transform.position + right * -0.8f;
                arrTrsfrmLaser[0].transform.forward = (posTo - arrTrsfrmLaser[0].transform.position).normalized;

                // 碰撞点检测 如果两个都碰撞上才修改位置
                RaycastHit hit1;
                bool bHit1 = false;
                if (Physics.Raycast(arrTrsfrmLaser[0].transform.position, arrTrsfrmLaser[0].transform.forward, out hit1, 20f, CommonData.layerMaskPipeBody)) {
                    bHit1 = true;
                }

                RaycastHit hit2;
                // Both casts always run, because the raycast is evaluated before bHit1. The line
                // moves only when both beams reach a pipe body within 20 units; otherwise it keeps
                // last frame's pose.
                if (Physics.Raycast(arrTrsfrmLaser[1].transform.position, arrTrsfrmLaser[1].transform.forward, out hit2, 20f, CommonData.layerMaskPipeBody) && bHit1) {

                    // Hits at (0,0,0) and (2,0,0) place the line at (1,0,0), with its right axis
                    // along +x, pointing from the left beam's hit to the right one's.
                    m_trsTriggerLine.position = (hit2.point + hit1.point) * 0.5f;
                    m_trsTriggerLine.right = (hit2.point - hit1.point).normalized;
                    // Facing is opposite to the player's forward, so the line faces the player; the
                    // up is taken from the right set above, so the facing keeps it.
                    Vector3 vtFacing = -Player.GetInstance().m_trsfrmRoler.forward;
                    m_trsTriggerLine.rotation = Quaternion.LookRotation(vtFacing, Vector3.Cross(vtFacing, m_trsTriggerLine.right));
                }
            } else {// 玩家相对另外一侧
                arrTrsfrmLaser[0].transform.forward = (m_oLaserTrigger.transform.position - arrTrsfrmLaser[0].transform.position).normalized;

                posTo = m_oLaserTrigger.transform.position + right * 0.8f;
                arrTrsfrmLaser[1].transform.forward = (posTo - arrTrsfrmLaser[1].transform.position).normalized;

                RaycastHit hit2;
                bool bHit2 = false;
                if (Physics.Raycast(arrTrsfrmLaser[1].transform.position, arrTrsfrmLaser[1].transform.forward, out hit2, 20f, CommonData.layerMaskPipeBody)) {
                    bHit2 = true;
                }

                RaycastHit hit1;
                // Here the right beam is cast first and gates the left one, the reverse order of
                // the other branch, under the same rule that both must hit.
                if (Physics.Raycast(arrTrsfrmLaser[0].transform.position, arrTrsfrmLaser[0].transform.forward, out hit1, 20f, CommonData.layerMaskPipeBody) && bHit2) {

                    m_trsTriggerLine.position = (hit2.point + hit1.point) * 0.5f;
                    m_trsTriggerLine.right = (hit2.point - hit1.point).normalized;
                    Vector3 vtFacing = -Player.GetInstance().m_trsfrmRoler.forward;
                    // If the span between the hits is not perpendicular to the facing, the right
                    // axis keeps only the part of it that is perpendicular to the facing.
                    m_trsTriggerLine.rotation = Quaternion.LookRotation(vtFacing, Vector3.Cross(vtFacing, m_trsTriggerLine.right));
                }
            }

            

        }
    }

    private void SetLeftFirePos(Vector3 pos, Vector3 up, Vector3 rayForward) {
        
    }

    private void SetRightFirePos(Vector3 pos, Vector3 up, Vector3 rayForward)
    {
        
    }
}
