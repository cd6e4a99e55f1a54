// Stand-in for UnityEngine's Collision, ContactPoint and RaycastHit: what collision messages and ray queries report.
namespace UnityEngine
{
    public struct ContactPoint
    {
        internal Vector3 mPoint, mNormal;
        internal Collider mThis, mOther;

        public Vector3 point { get { return mPoint; } }
        /// <summary>Points away from otherCollider, towards thisCollider.</summary>
        public Vector3 normal { get { return mNormal; } }
    }

    public class Collision
    {
        internal Collider mCollider;
        internal ContactPoint[] mContacts;

        /// <summary>The other collider of the contact.</summary>
        public Collider collider { get { return mCollider; } }
        public Rigidbody rigidbody { get { return mCollider == null ? null : mCollider.attachedRigidbody; } }
        public GameObject gameObject { get { return mCollider == null ? null : mCollider.gameObject; } }
        public Transform transform { get { return mCollider == null ? null : mCollider.transform; } }
        public ContactPoint[] contacts { get { return mContacts; } }
    }

    public struct RaycastHit
    {
        internal Vector3 mPoint, mNormal;
        internal float mDistance;
        internal Collider mCollider;

        public Vector3 point { get { return mPoint; } set { mPoint = value; } }
        public Vector3 normal { get { return mNormal; } set { mNormal = value; } }
        public float distance { get { return mDistance; } set { mDistance = value; } }
        public Collider collider { get { return mCollider; } }
        public Rigidbody rigidbody { get { return mCollider == null ? null : mCollider.attachedRigidbody; } }
        public Transform transform { get { return mCollider == null ? null : mCollider.transform; } }
    }
}
