// Stand-in for the Unity engine (Unity 4 API): colliders, Rigidbody as a data holder, Physics.Raycast against boxes.
namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero, size = Vector3.one;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool isKinematic, useGravity = true;
        public float mass = 1f, drag, angularDrag = 0.05f;
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Impulse: velocity += force / mass; break;
                case ForceMode.VelocityChange: velocity += force; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                default: velocity += force / mass * Time.fixedDeltaTime; break;
            }
        }
        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(force), mode); }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static bool Raycast(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit hit;
            return Raycast(origin, direction, out hit, distance, layerMask);
        }
        // Nearest hit on the oriented boxes of enabled BoxColliders of active objects on the masked layers.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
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
                    hitInfo.distance = tmin;
                    hitInfo.point = origin + dir * tmin;
                    hitInfo.normal = t.TransformDirection(n).normalized;
                    hitInfo.collider = box;
                }
            }
            return found;
        }
    }
}
