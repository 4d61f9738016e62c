using UnityEngine;

/// <summary>
/// The stepping stones of a QTE jump path; its IceFallTrigger child starts them as the player comes
/// near. Each "Stone" child rises or sinks at random, so the path differs on every run; in the
/// forest the leaves on the path (LeavesAnimTrigger, points 1, 3, 5 and 6) play as well.
/// </summary>
public class RandomQTESlidePath : MonoBehaviour {

    private static int[] g_arrLeavesIndex = { 1, 3, 5, 6 };

    public void TriggerStoneMove() {
        foreach (Transform trsfrm in transform) {
            if (trsfrm.name.StartsWith("Stone")) {
                trsfrm.animation.Play(Random.Range(0, 2) == 0 ? "StoneUp" : "StoneDown");
            }
        }

        LeavesAnimTrigger leaves = GetComponent<LeavesAnimTrigger>();
        if (leaves != null) {
            foreach (int index in g_arrLeavesIndex) {
                leaves.PlayLeavesAnim(index);
            }
        }
    }

    /// <summary>
    /// The desert path's "Pumice" children bob on the sand.
    /// </summary>
    public void TriggerPumiceAnim() {
        foreach (Transform trsfrm in transform) {
            if (trsfrm.name.StartsWith("Pumice")) {
                trsfrm.animation.Play("PumiceAnim");
            }
        }
    }
}
