// Stand-in for the engine: position, rotation and scale in a parent/child hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        private Vector3 m_localPosition = new Vector3(0f, 0f, 0f);
        private Quaternion m_localRotation = new Quaternion(0f, 0f, 0f, 1f);
        private Vector3 m_localScale = new Vector3(1f, 1f, 1f);

        // ---- Local values ----

        public Vector3 localPosition
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_localRotation; }
            set { m_localRotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_localScale; }
            set { m_localScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_localRotation.eulerAngles; }
            set { m_localRotation = Quaternion.Euler(value); }
        }

        // ---- World values ----

        public Vector3 position
        {
            get { return (object)m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = (object)m_parent == null ? value : m_parent.InverseTransformPointInternal(value); }
        }

        public Quaternion rotation
        {
            get { return (object)m_parent == null ? m_localRotation : Mul(m_parent.rotation, m_localRotation); }
            set { m_localRotation = (object)m_parent == null ? value : Mul(Inverse(m_parent.rotation), value); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        /// <summary>
        /// lossyScale is internal in this stub and multiplies the local scales axis by axis without
        /// regard to rotation. Unity makes lossyScale public and takes rotation into account. With
        /// a rotated parent and non-uniform scale, the two can therefore give different values.
        /// </summary>
        internal Vector3 lossyScale
        {
            get
            {
                if ((object)m_parent == null) return m_localScale;
                Vector3 p = m_parent.lossyScale;
                return new Vector3(p.x * m_localScale.x, p.y * m_localScale.y, p.z * m_localScale.z);
            }
        }

        public Vector3 forward
        {
            get { return Rotate(rotation, new Vector3(0f, 0f, 1f)); }
        }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(m_localPosition, m_localRotation, m_localScale);
                return (object)m_parent == null ? local : m_parent.localToWorldMatrix * local;
            }
        }

        public Matrix4x4 worldToLocalMatrix
        {
            get { return localToWorldMatrix.inverse; }
        }

        // ---- Hierarchy ----

        /// Setting the parent keeps the world position, rotation and (approximately) scale.
        public Transform parent
        {
            get { return m_parent; }
            set
            {
                if ((object)value == (object)m_parent) return;
                for (Transform t = value; (object)t != null; t = t.m_parent)
                {
                    if ((object)t == (object)this)
                    {
                        Debug.LogError("Cannot make a transform a child of itself or of its own children.");
                        return;
                    }
                }
                Vector3 worldPos = position;
                Quaternion worldRot = rotation;
                Vector3 worldScale = lossyScale;
                if ((object)m_parent != null) m_parent.m_children.Remove(this);
                m_parent = value;
                if ((object)value != null) value.m_children.Add(this);
                position = worldPos;
                rotation = worldRot;
                if ((object)value == null) m_localScale = worldScale;
                else
                {
                    Vector3 ps = value.lossyScale;
                    m_localScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
                }
                if ((object)m_gameObject != null) Engine.RefreshSubtree(m_gameObject);
            }
        }

        internal void SetParentRaw(Transform p)
        {
            if ((object)m_parent != null) m_parent.m_children.Remove(this);
            m_parent = p;
            if ((object)p != null) p.m_children.Add(this);
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while ((object)t.m_parent != null) t = t.m_parent;
                return t;
            }
        }

        public int childCount { get { return m_children.Count; } }

        public int GetChildCount() { return m_children.Count; }

        public Transform GetChild(int index)
        {
            // An index out of range throws IndexOutOfRangeException in this stub, while Unity
            // throws a UnityException with the same message.
            if (index < 0 || index >= m_children.Count)
                throw new IndexOutOfRangeException("Transform child out of bounds");
            return m_children[index];
        }

        // ---- Operations ----

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 p = position;
            Vector3 dir = new Vector3(worldPosition.x - p.x, worldPosition.y - p.y, worldPosition.z - p.z);
            if (dir.x * dir.x + dir.y * dir.y + dir.z * dir.z < 1e-10f) return;
            rotation = Quaternion.LookRotation(dir);
        }

        public void LookAt(Transform target)
        {
            if ((object)target != null) LookAt(target.position);
        }

        /// Rotates by euler angles in degrees about the local axes.
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            m_localRotation = Mul(m_localRotation, Quaternion.Euler(xAngle, yAngle, zAngle));
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 s = new Vector3(p.x * m_localScale.x, p.y * m_localScale.y, p.z * m_localScale.z);
            Vector3 r = Rotate(m_localRotation, s);
            Vector3 v = new Vector3(r.x + m_localPosition.x, r.y + m_localPosition.y, r.z + m_localPosition.z);
            return (object)m_parent == null ? v : m_parent.TransformPoint(v);
        }

        public Vector3 TransformDirection(Vector3 d)
        {
            return Rotate(rotation, d);
        }

        internal Vector3 InverseTransformPointInternal(Vector3 w)
        {
            Vector3 p = (object)m_parent == null ? w : m_parent.InverseTransformPointInternal(w);
            Vector3 d = new Vector3(p.x - m_localPosition.x, p.y - m_localPosition.y, p.z - m_localPosition.z);
            Vector3 r = Rotate(Inverse(m_localRotation), d);
            return new Vector3(Div(r.x, m_localScale.x), Div(r.y, m_localScale.y), Div(r.z, m_localScale.z));
        }

        // ---- Quaternion helpers (x, y, z, w components) ----

        private static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        internal static Quaternion Mul(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        internal static Quaternion Inverse(Quaternion q)
        {
            float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            if (n == 0f) return new Quaternion(0f, 0f, 0f, 1f);
            return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
        }

        internal static Vector3 Rotate(Quaternion q, Vector3 v)
        {
            float x2 = q.x * 2f, y2 = q.y * 2f, z2 = q.z * 2f;
            float xx = q.x * x2, yy = q.y * y2, zz = q.z * z2;
            float xy = q.x * y2, xz = q.x * z2, yz = q.y * z2;
            float wx = q.w * x2, wy = q.w * y2, wz = q.w * z2;
            return new Vector3(
                (1f - (yy + zz)) * v.x + (xy - wz) * v.y + (xz + wy) * v.z,
                (xy + wz) * v.x + (1f - (xx + zz)) * v.y + (yz - wx) * v.z,
                (xz - wy) * v.x + (yz + wx) * v.y + (1f - (xx + yy)) * v.z);
        }
    }
}
