using UnityEngine;

/// <summary>
/// Base of the obstacles. A player under shield, shark or auto fly smashes it: it counts as a
/// blocked obstacle and is knocked away (m_bCanCollideFly) or hidden at once; any other player it
/// hits loses the life. A pooled obstacle comes back where it was built, held still.
/// </summary>
public class BaseObstacle : MonoBehaviour {

    // The object hidden when smashed
    public GameObject m_objParent;

    public bool m_bCanCollideFly;

    private Vector3 m_vtInitPos;

    private bool m_bFly;

    private Vector3 m_vtEndPos;

    void Awake() {
        m_vtInitPos = transform.localPosition;
    }

    void OnEnable() {
        Init();
    }

    protected virtual void Init() {
        m_objParent = gameObject;
        m_bFly = false;
        transform.localPosition = m_vtInitPos;
        if (rigidbody != null) {
            rigidbody.isKinematic = true;
            rigidbody.velocity = Vector3.zero;
        }
    }

    /// <summary>
    /// Lets gravity take the obstacle, starting at the given velocity.
    /// </summary>
    protected void BeginMove(Vector3 velocity) {
        rigidbody.isKinematic = false;
        rigidbody.useGravity = true;
        rigidbody.velocity = velocity;
    }

    void OnTriggerEnter(Collider other) {
        if (other.gameObject.layer != 14) {
            return;
        }
        Player player = Player.GetInstance();
        CToolMgr toolMgr = player.m_oToolMgr;
        if (!(toolMgr.m_bShieldActive || toolMgr.m_bSharkActive || toolMgr.m_bActiveAutoFly)) {
            player.Die(EuDieType.eu_collide_obstacle);
            return;
        }

        player.m_iBlockObstacleCount++;
        GameMgr.Instance.PlayAudio(EuAudioType.eu_obstacle);

        if (m_bCanCollideFly) {
            // Flies 10 units ahead of the player and 4 up, then hides
            m_bFly = true;
            m_vtEndPos = transform.position + player.transform.forward * 10f + Vector3.up * 4f;
            Invoke("InactiveMyself", 0.6f);
        } else {
            InactiveMyself();
        }
    }

    void Update() {
        if (m_bFly) {
            transform.position = Vector3.Lerp(transform.position, m_vtEndPos, 6f * Time.deltaTime);
        }
    }

    protected virtual void InactiveMyself() {
        m_bFly = false;
        m_objParent.SetActiveRecursively(false);
    }
}
