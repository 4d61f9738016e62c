/*
 * Marks itself as a bucket prop and passes each contact's layer to DealProp.
 */
using UnityEngine;

public class Bucket : CBaseTool {

    void Start() {
        m_euProp = EuProp.eu_prop_bucket;
    }

    void OnTriggerEnter(Collider other) {
        DealProp(m_euProp, other.gameObject.layer);
    }

}
