// Stand-in for the Unity engine (Unity 4 API): Transform, a real hierarchy with local and world placement.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Vector3 m_vPos = Vector3.zero, m_vScale = Vector3.one;
        Quaternion m_qRot = Quaternion.identity;
        Transform m_trsParent;
        internal List<Transform> m_listChildren = new List<Transform>();

        public Vector3 localPosition { get { return m_vPos; } set { m_vPos = value; } }
        public Quaternion localRotation { get { return m_qRot; } set { m_qRot = value; } }
        public Vector3 localScale { get { return m_vScale; } set { m_vScale = value; } }
        public Vector3 localEulerAngles { get { return m_qRot.eulerAngles; } set { m_qRot = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return m_trsParent == null ? m_vPos : m_trsParent.TransformPoint(m_vPos); }
            set { m_vPos = m_trsParent == null ? value : m_trsParent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return m_trsParent == null ? m_qRot : m_trsParent.rotation * m_qRot; }
            set { m_qRot = m_trsParent == null ? value : Quaternion.Inverse(m_trsParent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        /// <summary>
        /// Multiplies scales axis by axis and ignores rotation; Unity derives lossyScale from the
        /// world matrix, so the two differ under a rotated parent with non-uniform scale, and so
        /// does the scale the parent setter keeps.
        /// </summary>
        public Vector3 lossyScale { get { return m_trsParent == null ? m_vScale : Vector3.Scale(m_trsParent.lossyScale, m_vScale); } }

        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }
        public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = m_vPos + m_qRot * Vector3.Scale(m_vScale, p);
            return m_trsParent == null ? v : m_trsParent.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = m_trsParent == null ? p : m_trsParent.InverseTransformPoint(p);
            v = Quaternion.Inverse(m_qRot) * (v - m_vPos);
            return new Vector3(v.x / m_vScale.x, v.y / m_vScale.y, v.z / m_vScale.z);
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        // In local space.
        public void Rotate(float x, float y, float z) { m_qRot = m_qRot * Quaternion.Euler(x, y, z); }
        public void Rotate(Vector3 axis, float angle) { m_qRot = m_qRot * Quaternion.AngleAxis(angle, axis); }
        // Unity 4: axis in local space, angle in radians.
        public void RotateAroundLocal(Vector3 axis, float angle) { Rotate(axis, angle * Mathf.Rad2Deg); }
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
        }

        public Transform parent
        {
            get { return m_trsParent; }
            set
            {
                if (m_trsParent == value) return;
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                if (m_trsParent != null) m_trsParent.m_listChildren.Remove(this);
                m_trsParent = value;
                if (value != null) value.m_listChildren.Add(this);
                position = p;
                rotation = r;
                Vector3 ps = value == null ? Vector3.one : value.lossyScale;
                m_vScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
                RefreshLive();
            }
        }
        public int childCount { get { return m_listChildren.Count; } }
        public Transform GetChild(int index) { return m_listChildren[index]; }
        public Transform Find(string name) { return FindChild(name); }
        // By name among the direct children, or by an "a/b" path.
        public Transform FindChild(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.m_listChildren) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public IEnumerator GetEnumerator() { return m_listChildren.ToArray().GetEnumerator(); }

        // Recomputes activeInHierarchy below this object and sends the messages that change brings.
        internal void RefreshLive()
        {
            GameObject go = gameObject;
            if (go == null) return;
            bool live = go.m_bActiveSelf && !go.m_bAsset && !go.m_bDying && (m_trsParent == null || m_trsParent.gameObject.m_bLive);
            if (live == go.m_bLive) return;
            go.m_bLive = live;
            if (!live) EngineHost.StopCoroutines(go);
            foreach (Component c in go.m_listComp.ToArray())
                if (c is Behaviour)
                {
                    if (live) Messages.Wake(c);
                    else if (((Behaviour)c).m_bAwoken) Messages.SyncEnable((Behaviour)c);
                }
            foreach (Transform c in m_listChildren.ToArray()) c.RefreshLive();
        }
    }
}
