// Stand-in for UnityEngine's Collider, BoxCollider, SphereCollider and CapsuleCollider: shapes that Physics tests.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        bool m_Enabled = true;
        bool m_IsTrigger;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }

        /// <summary>The Rigidbody on this object or the nearest parent, or null for a static collider.</summary>
        public Rigidbody attachedRigidbody { get { return gameObject == null ? null : GetComponentInParent<Rigidbody>(); } }

        internal virtual PhysicsShape BuildShape() { return null; }
    }

    public class BoxCollider : Collider
    {
        Vector3 m_Center = Vector3.zero;
        Vector3 m_Size = Vector3.one;

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public Vector3 size { get { return m_Size; } set { m_Size = value; } }

        internal override PhysicsShape BuildShape()
        {
            Transform t = transform;
            Vector3 s = Abs(t.lossyScale);
            Quaternion r = t.rotation;
            return PhysicsShape.Box(t.position + r * Vector3.Scale(m_Center, t.lossyScale), r, Vector3.Scale(m_Size, s) * 0.5f);
        }

        internal static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }
    }

    public class SphereCollider : Collider
    {
        Vector3 m_Center = Vector3.zero;
        float m_Radius = 0.5f;

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public float radius { get { return m_Radius; } set { m_Radius = value; } }

        internal override PhysicsShape BuildShape()
        {
            Transform t = transform;
            Vector3 s = BoxCollider.Abs(t.lossyScale);
            Vector3 c = t.position + t.rotation * Vector3.Scale(m_Center, t.lossyScale);
            return PhysicsShape.Capsule(c, c, m_Radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z)));
        }
    }

    public class CapsuleCollider : Collider
    {
        Vector3 m_Center = Vector3.zero;
        float m_Radius = 0.5f;
        float m_Height = 2f;
        int m_Direction = 1;

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public float radius { get { return m_Radius; } set { m_Radius = value; } }
        public float height { get { return m_Height; } set { m_Height = value; } }
        /// <summary>0 = X, 1 = Y, 2 = Z (local axis of the capsule).</summary>
        public int direction { get { return m_Direction; } set { m_Direction = value; } }

        internal override PhysicsShape BuildShape()
        {
            Transform t = transform;
            Vector3 s = BoxCollider.Abs(t.lossyScale);
            Quaternion r = t.rotation;
            Vector3 c = t.position + r * Vector3.Scale(m_Center, t.lossyScale);
            int d = Mathf.Clamp(m_Direction, 0, 2);
            float along = s[d];
            float across = d == 0 ? Mathf.Max(s.y, s.z) : (d == 1 ? Mathf.Max(s.x, s.z) : Mathf.Max(s.x, s.y));
            float radius = m_Radius * across;
            float half = Mathf.Max(m_Height * along * 0.5f - radius, 0f);
            Vector3 axis = Vector3.zero; axis[d] = 1f;
            axis = r * axis;
            return PhysicsShape.Capsule(c - axis * half, c + axis * half, radius);
        }
    }
}
