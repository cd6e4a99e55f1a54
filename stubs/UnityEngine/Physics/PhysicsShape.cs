// Part of the stand-in for UnityEngine's physics: world-space shapes of colliders (oriented boxes and capsules; a sphere is a capsule of zero length) and their overlap and ray tests.
namespace UnityEngine
{
    internal sealed class PhysicsShape
    {
        public bool IsBox;
        public Vector3 C;                  // box centre
        public Vector3[] U = new Vector3[3]; // box axes (unit)
        public Vector3 E;                  // box half extents
        public Vector3 P0, P1;             // capsule segment
        public float R;                    // capsule radius

        public static PhysicsShape Box(Vector3 c, Quaternion r, Vector3 half)
        {
            PhysicsShape s = new PhysicsShape { IsBox = true, C = c, E = half };
            r = Quaternion.Normalize(r);
            s.U[0] = r * Vector3.right; s.U[1] = r * Vector3.up; s.U[2] = r * Vector3.forward;
            return s;
        }

        public static PhysicsShape Capsule(Vector3 p0, Vector3 p1, float r)
        {
            return new PhysicsShape { IsBox = false, P0 = p0, P1 = p1, R = r, C = (p0 + p1) * 0.5f };
        }

        public static PhysicsShape Of(Collider c) { return c.BuildShape(); }

        public Bounds WorldBounds()
        {
            Bounds b = new Bounds();
            if (IsBox)
            {
                Vector3 ext = Vector3.zero;
                for (int i = 0; i < 3; i++)
                    ext += new Vector3(Mathf.Abs(U[i].x), Mathf.Abs(U[i].y), Mathf.Abs(U[i].z)) * E[i];
                b.center = C; b.extents = ext;
            }
            else
            {
                b.SetMinMax(Vector3.Min(P0, P1) - Vector3.one * R, Vector3.Max(P0, P1) + Vector3.one * R);
            }
            return b;
        }

        /// <summary>Closest point of the solid shape to p (p itself when inside).</summary>
        public Vector3 ClosestPoint(Vector3 p)
        {
            if (IsBox)
            {
                Vector3 d = p - C, q = C;
                for (int i = 0; i < 3; i++) q += U[i] * Mathf.Clamp(Vector3.Dot(d, U[i]), -E[i], E[i]);
                return q;
            }
            Vector3 s = ClosestOnSegment(P0, P1, p);
            Vector3 diff = p - s;
            float m = diff.magnitude;
            return m <= R ? p : s + diff * (R / m);
        }

        public static Vector3 ClosestOnSegment(Vector3 a, Vector3 b, Vector3 p)
        {
            Vector3 ab = b - a;
            float l = Vector3.Dot(ab, ab);
            if (l < 1e-12f) return a;
            return a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / l);
        }

        // Closest points between segments p1-q1 and p2-q2.
        public static void ClosestSegmentSegment(Vector3 p1, Vector3 q1, Vector3 p2, Vector3 q2, out Vector3 c1, out Vector3 c2)
        {
            Vector3 d1 = q1 - p1, d2 = q2 - p2, r = p1 - p2;
            float a = Vector3.Dot(d1, d1), e = Vector3.Dot(d2, d2), f = Vector3.Dot(d2, r);
            float s, t;
            if (a <= 1e-12f && e <= 1e-12f) { c1 = p1; c2 = p2; return; }
            if (a <= 1e-12f) { s = 0f; t = Mathf.Clamp01(f / e); }
            else
            {
                float c = Vector3.Dot(d1, r);
                if (e <= 1e-12f) { t = 0f; s = Mathf.Clamp01(-c / a); }
                else
                {
                    float b = Vector3.Dot(d1, d2), denom = a * e - b * b;
                    s = denom != 0f ? Mathf.Clamp01((b * f - c * e) / denom) : 0f;
                    t = (b * s + f) / e;
                    if (t < 0f) { t = 0f; s = Mathf.Clamp01(-c / a); }
                    else if (t > 1f) { t = 1f; s = Mathf.Clamp01((b - c) / a); }
                }
            }
            c1 = p1 + d1 * s; c2 = p2 + d2 * t;
        }

        /// <summary>
        /// Overlap test. normal points from a to b; depth > 0 is penetration, depth in (-slop, 0] is touching.
        /// </summary>
        public static bool Test(PhysicsShape a, PhysicsShape b, float slop, out Vector3 normal, out float depth, out Vector3 point)
        {
            if (a.IsBox && b.IsBox) return BoxBox(a, b, slop, out normal, out depth, out point);
            if (a.IsBox) return BoxCapsule(a, b, slop, out normal, out depth, out point);
            if (b.IsBox)
            {
                bool hit = BoxCapsule(b, a, slop, out normal, out depth, out point);
                normal = -normal;
                return hit;
            }
            Vector3 ca, cb;
            ClosestSegmentSegment(a.P0, a.P1, b.P0, b.P1, out ca, out cb);
            Vector3 diff = cb - ca;
            float dist = diff.magnitude;
            normal = dist > 1e-7f ? diff / dist : Vector3.up;
            depth = a.R + b.R - dist;
            point = ca + normal * (a.R - depth * 0.5f);
            return depth > -slop;
        }

        static bool BoxCapsule(PhysicsShape box, PhysicsShape cap, float slop, out Vector3 normal, out float depth, out Vector3 point)
        {
            Vector3 s = ClosestOnSegment(cap.P0, cap.P1, box.C);
            Vector3 q = box.ClosestPoint(s);
            s = ClosestOnSegment(cap.P0, cap.P1, q);
            q = box.ClosestPoint(s);
            Vector3 diff = s - q;
            float dist = diff.magnitude;
            if (dist > 1e-7f)
            {
                normal = diff / dist;
                depth = cap.R - dist;
                point = q;
                return depth > -slop;
            }
            // Segment point inside the box: push out through the nearest face.
            Vector3 l = s - box.C;
            float best = float.MaxValue; int axis = 0; float sign = 1f;
            for (int i = 0; i < 3; i++)
            {
                float li = Vector3.Dot(l, box.U[i]), pen = box.E[i] - Mathf.Abs(li);
                if (pen < best) { best = pen; axis = i; sign = li >= 0f ? 1f : -1f; }
            }
            normal = box.U[axis] * sign;
            depth = best + cap.R;
            point = s + normal * best;
            return true;
        }

        static bool BoxBox(PhysicsShape a, PhysicsShape b, float slop, out Vector3 normal, out float depth, out Vector3 point)
        {
            Vector3 d = b.C - a.C;
            float best = float.MaxValue;
            Vector3 bestAxis = Vector3.up;
            normal = Vector3.up; depth = 0f; point = Vector3.zero;
            for (int k = 0; k < 15; k++)
            {
                Vector3 L;
                if (k < 3) L = a.U[k];
                else if (k < 6) L = b.U[k - 3];
                else
                {
                    L = Vector3.Cross(a.U[(k - 6) / 3], b.U[(k - 6) % 3]);
                    float m = L.magnitude;
                    if (m < 1e-4f) continue;
                    L = L / m;
                }
                float ra = 0f, rb = 0f;
                for (int i = 0; i < 3; i++)
                {
                    ra += a.E[i] * Mathf.Abs(Vector3.Dot(a.U[i], L));
                    rb += b.E[i] * Mathf.Abs(Vector3.Dot(b.U[i], L));
                }
                float dl = Vector3.Dot(d, L);
                float overlap = ra + rb - Mathf.Abs(dl);
                if (overlap <= -slop) return false;
                // Edge axes only win clearly, which keeps face contacts steady.
                if (k < 6 ? overlap < best : overlap < best * 0.95f - 1e-4f)
                {
                    best = overlap;
                    bestAxis = dl < 0f ? -L : L;
                }
            }
            normal = bestAxis;
            depth = best;
            Vector3 pa = a.ClosestPoint(b.C);
            Vector3 pb = b.ClosestPoint(pa);
            // Unity reports several contact points for a box resting on a box; this gives one
            // point, midway between a's point nearest b's centre and b's point nearest that.
            point = (pa + pb) * 0.5f;
            return true;
        }

        /// <summary>Ray test; a ray starting inside the shape does not hit it (as Unity).</summary>
        public bool Raycast(Vector3 o, Vector3 dir, float maxDistance, out float distance, out Vector3 normal)
        {
            distance = 0f; normal = Vector3.zero;
            if (IsBox)
            {
                float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
                int minAxis = 0; float minSign = 1f;
                Vector3 d = o - C;
                for (int i = 0; i < 3; i++)
                {
                    float lo = Vector3.Dot(d, U[i]), ld = Vector3.Dot(dir, U[i]);
                    if (Mathf.Abs(ld) < 1e-9f)
                    {
                        if (lo < -E[i] || lo > E[i]) return false;
                        continue;
                    }
                    float t1 = (-E[i] - lo) / ld, t2 = (E[i] - lo) / ld, sign = -1f;
                    if (t1 > t2) { float tt = t1; t1 = t2; t2 = tt; sign = 1f; }
                    if (t1 > tmin) { tmin = t1; minAxis = i; minSign = sign; }
                    if (t2 < tmax) tmax = t2;
                    if (tmin > tmax) return false;
                }
                if (tmin < 0f || tmin > maxDistance) return false;
                distance = tmin;
                normal = U[minAxis] * minSign;
                return true;
            }
            // Capsule: the sphere around the segment point nearest to the ray.
            Vector3 end = o + dir * Mathf.Min(maxDistance, 1e6f);
            Vector3 cr, cs;
            ClosestSegmentSegment(o, end, P0, P1, out cr, out cs);
            Vector3 oc = o - cs;
            if ((o - ClosestOnSegment(P0, P1, o)).sqrMagnitude <= R * R) return false;
            float b = Vector3.Dot(oc, dir), c = Vector3.Dot(oc, oc) - R * R, disc = b * b - c;
            if (disc < 0f) return false;
            float t = -b - System.MathF.Sqrt(disc);
            if (t < 0f || t > maxDistance) return false;
            distance = t;
            normal = (o + dir * t - cs).normalized;
            return true;
        }
    }
}
