// Stand-in for UnityEngine's Rect: an axis-aligned 2-D rectangle (x, y, width, height).
using System;

namespace UnityEngine
{
    public struct Rect : IEquatable<Rect>
    {
        float mX, mY, mW, mH;

        public Rect(float x, float y, float width, float height) { mX = x; mY = y; mW = width; mH = height; }

        public float x { get { return mX; } set { mX = value; } }
        public float y { get { return mY; } set { mY = value; } }
        public float width { get { return mW; } set { mW = value; } }
        public float height { get { return mH; } set { mH = value; } }

        public static bool operator ==(Rect a, Rect b) => a.mX == b.mX && a.mY == b.mY && a.mW == b.mW && a.mH == b.mH;
        public static bool operator !=(Rect a, Rect b) => !(a == b);
        /// <summary>
        /// Via ==, a NaN field makes a Rect unequal to itself; Unity's Equals, built on
        /// float.Equals, does not.
        /// </summary>
        public bool Equals(Rect o) => this == o;
        public override bool Equals(object o) => o is Rect r && this == r;
        public override int GetHashCode() => HashCode.Combine(mX, mY, mW, mH);
        public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", mX, mY, mW, mH);
    }
}
