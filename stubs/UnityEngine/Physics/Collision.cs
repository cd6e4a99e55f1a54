// Stand-in for UnityEngine's Collision, ContactPoint and RaycastHit: what collision messages and ray queries report.
namespace UnityEngine
{
    public struct ContactPoint
    {
        internal Vector3 mPoint;

        public Vector3 point { get { return mPoint; } }
    }

    public class Collision
    {
        internal Collider mCollider;
        internal ContactPoint[] mContacts;

        /// <summary>The other collider's object.</summary>
        public GameObject gameObject { get { return mCollider == null ? null : mCollider.gameObject; } }
        public ContactPoint[] contacts { get { return mContacts; } }
    }

    public struct RaycastHit
    {
        internal Vector3 mPoint;
        internal float mDistance;
        internal Collider mCollider;

        public Vector3 point { get { return mPoint; } }
        public Rigidbody rigidbody { get { return mCollider == null ? null : mCollider.attachedRigidbody; } }
        /// <summary>
        /// Unity's RaycastHit.transform is the attached Rigidbody's transform when there is one;
        /// this stub always gives the collider's own.
        /// </summary>
        public Transform transform { get { return mCollider == null ? null : mCollider.transform; } }
    }
}
