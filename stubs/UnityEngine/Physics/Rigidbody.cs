// Stand-in for UnityEngine's Rigidbody, ForceMode and RigidbodyConstraints: a body that Physics.Simulate moves.
using System;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    [Flags]
    public enum RigidbodyConstraints
    {
        /// <summary>
        /// Unity also defines the combined members FreezePosition, FreezeRotation and FreezeAll;
        /// this enum has only the single-axis flags, which must be joined with | to freeze several
        /// axes.
        /// </summary>
        None = 0,
        FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
    }

    public class Rigidbody : Component
    {
        float m_Mass = 1f;
        internal const float AngularDrag = 0.05f;   // Unity's default; nothing sets another
        bool m_UseGravity = true;
        bool m_IsKinematic = false;
        RigidbodyConstraints m_Constraints = RigidbodyConstraints.None;
        float m_MaxAngularVelocity = 7f;

        // Runtime state (not copied by Instantiate).
        [NonSerialized] internal Vector3 mVelocity, mAngularVelocity;
        [NonSerialized] internal Vector3 mForceAccel, mForceDeltaV, mTorqueAccel, mTorqueDeltaW;
        [NonSerialized] internal bool mGrounded;

        public float mass { get { return m_Mass; } set { m_Mass = Mathf.Max(value, 1e-7f); } }
        public bool useGravity { get { return m_UseGravity; } set { m_UseGravity = value; } }
        public bool isKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; } }
        public RigidbodyConstraints constraints { get { return m_Constraints; } set { m_Constraints = value; } }
        public float maxAngularVelocity { get { return m_MaxAngularVelocity; } set { m_MaxAngularVelocity = Mathf.Max(value, 0f); } }

        /// <summary>World velocity in units per second.</summary>
        public Vector3 velocity { get { return mVelocity; } set { mVelocity = value; } }

        /// <summary>World angular velocity in radians per second (capped by maxAngularVelocity).</summary>
        public Vector3 angularVelocity
        {
            get { return mAngularVelocity; }
            set { mAngularVelocity = Vector3.ClampMagnitude(value, m_MaxAngularVelocity); }
        }

        /// <summary>Queued for the next Physics.Simulate, as Unity applies forces at the next physics step.</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Force: mForceAccel += force / m_Mass; break;
                case ForceMode.Acceleration: mForceAccel += force; break;
                case ForceMode.Impulse: mForceDeltaV += force / m_Mass; break;
                case ForceMode.VelocityChange: mForceDeltaV += force; break;
            }
        }

        /// <summary>Torque with a unit inertia per unit mass (plain).</summary>
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Force: mTorqueAccel += torque / m_Mass; break;
                case ForceMode.Acceleration: mTorqueAccel += torque; break;
                case ForceMode.Impulse: mTorqueDeltaW += torque / m_Mass; break;
                case ForceMode.VelocityChange: mTorqueDeltaW += torque; break;
            }
        }

        internal float InverseMass { get { return m_IsKinematic ? 0f : 1f / m_Mass; } }

        internal Vector3 FreezeLinear(Vector3 v)
        {
            if ((m_Constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
            if ((m_Constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
            if ((m_Constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
            return v;
        }

        internal Vector3 FreezeAngular(Vector3 w)
        {
            if ((m_Constraints & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0f;
            if ((m_Constraints & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0f;
            if ((m_Constraints & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0f;
            return w;
        }
    }
}
