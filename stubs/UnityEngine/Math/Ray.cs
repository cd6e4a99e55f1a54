// Stand-in for UnityEngine's Ray: an origin and a unit direction.
namespace UnityEngine
{
    public struct Ray
    {
        Vector3 mOrigin, mDirection;

        public Ray(Vector3 origin, Vector3 direction) { mOrigin = origin; mDirection = direction.normalized; }

        public Vector3 origin { get { return mOrigin; } set { mOrigin = value; } }
        public Vector3 direction { get { return mDirection; } set { mDirection = value.normalized; } }
        public override string ToString() => "Origin: " + mOrigin + ", Dir: " + mDirection;
    }
}
