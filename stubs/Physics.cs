// Stand-in for the Unity engine (Unity 4 API): colliders, Rigidbody as a data holder, Physics.Raycast against boxes.
namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero, size = Vector3.one;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic, useGravity = true;
        // Mass 1.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            // Velocity changes at once in this stub; in Unity an added force changes velocity only
            // at the next physics step.
            velocity += mode == ForceMode.Force || mode == ForceMode.Acceleration ? force * Time.fixedDeltaTime : force;
        }
        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(force), mode); }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public Transform transform;
    }

    public static class Physics
    {
        // Nearest hit on the oriented boxes of enabled BoxColliders of active objects on the masked layers.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            float best = distance;
            bool found = false;
            foreach (GameObject go in EngineHost.SceneObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (Component c in go.m_listComp)
                {
                    // Colliders other than BoxCollider are skipped, so they are never hit in this
                    // stub, unlike Unity, which tests every collider type.
                    BoxCollider box = c as BoxCollider;
                    if (box == null || !box.enabled || box.m_bDestroyed) continue;
                    Transform t = go.transform;
                    Vector3 o = t.InverseTransformPoint(origin), d = t.InverseTransformPoint(origin + dir) - o;
                    Vector3 min = box.center - box.size * 0.5f, max = box.center + box.size * 0.5f;
                    float tmin = 0f, tmax = best;
                    int axis = -1;
                    bool miss = false;
                    for (int i = 0; i < 3 && !miss; i++)
                    {
                        if (Mathf.Abs(d[i]) < 1e-8f) { miss = o[i] < min[i] || o[i] > max[i]; continue; }
                        float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                        if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                        if (t1 > tmin) { tmin = t1; axis = i; }
                        if (t2 < tmax) tmax = t2;
                        miss = tmin > tmax;
                    }
                    if (miss || axis < 0) continue;
                    Vector3 n = Vector3.zero;
                    n[axis] = d[axis] > 0 ? -1f : 1f;
                    best = tmin;
                    found = true;
                    hitInfo.point = origin + dir * tmin;
                    hitInfo.normal = t.TransformDirection(n).normalized;
                    hitInfo.transform = t;
                }
            }
            return found;
        }
    }
}
