// Stand-in for UnityEngine's Collider, BoxCollider and SphereCollider (a bare type here): shapes that Physics tests.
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

    public class SphereCollider : Collider { }
}
