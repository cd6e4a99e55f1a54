// Stand-in for UnityEngine's Physics: ray and shape queries, and a plain simulation step (Simulate) that the frame loop calls once per fixed step.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        /// <summary>Every layer but 2 ("Ignore Raycast").</summary>
        public const int DefaultRaycastLayers = ~(1 << 2);

        static Vector3 sGravity = new Vector3(0f, -9.81f, 0f);

        const float MaxSubStep = 1f / 240f;   // longest sub-step of Simulate
        const float Slop = 1e-3f;             // contact tolerance: touching within this distance
        const float SleepSpeed = 0.1f;        // a supported body slower than this (linear and angular) stops at exactly zero
        const float CastStep = 0.02f;         // march step of CapsuleCast

        // ---------------------------------------------------------------- queries

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            if (dir.sqrMagnitude == 0f) return false;
            bool found = false;
            foreach (Collider c in LiveColliders())
            {
                if (!Queryable(c, layerMask)) continue;
                float dist; Vector3 n;
                if (PhysicsShape.Of(c).Raycast(origin, dir, maxDistance, out dist, out n) && (!found || dist < hitInfo.mDistance))
                {
                    found = true;
                    hitInfo = new RaycastHit { mPoint = origin + dir * dist, mDistance = dist, mCollider = c };
                }
            }
            return found;
        }

        // Marches the capsule along the direction; colliders it overlaps at the start are not reported (as Unity).
        public static bool CapsuleCast(Vector3 p1, Vector3 p2, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            if (dir.sqrMagnitude == 0f) return false;
            // An infinite distance becomes 1000 units here, whereas Unity's CapsuleCast has no
            // such bound, so colliders farther than 1000 along the direction are never reported.
            if (float.IsInfinity(maxDistance)) maxDistance = 1000f;
            bool found = false;
            foreach (Collider c in LiveColliders())
            {
                if (!Queryable(c, layerMask)) continue;
                PhysicsShape s = PhysicsShape.Of(c);
                Vector3 n; float depth; Vector3 pt;
                if (PhysicsShape.Test(PhysicsShape.Capsule(p1, p2, radius), s, 0f, out n, out depth, out pt) && depth > 0f) continue;
                float limit = found ? hitInfo.mDistance : maxDistance;
                float prev = 0f;
                for (float t = CastStep; prev < limit; t += CastStep)
                {
                    if (t > limit) t = limit;
                    if (PhysicsShape.Test(PhysicsShape.Capsule(p1 + dir * t, p2 + dir * t, radius), s, 0f, out n, out depth, out pt))
                    {
                        float lo = prev, hi = t;
                        // Unity sweeps the capsule exactly; here the distance comes from marching
                        // in CastStep steps and then halving the last step eight times, so it lies
                        // within 0.02 / 256 ≈ 0.00008 of the first overlapping position.
                        for (int i = 0; i < 8; i++)
                        {
                            float mid = (lo + hi) * 0.5f;
                            if (PhysicsShape.Test(PhysicsShape.Capsule(p1 + dir * mid, p2 + dir * mid, radius), s, 0f, out n, out depth, out pt)) hi = mid; else lo = mid;
                        }
                        PhysicsShape.Test(PhysicsShape.Capsule(p1 + dir * hi, p2 + dir * hi, radius), s, 0f, out n, out depth, out pt);
                        found = true;
                        hitInfo = new RaycastHit { mPoint = pt, mDistance = hi, mCollider = c };
                        break;
                    }
                    prev = t;
                }
            }
            return found;
        }

        // Triggers are hit too, as by Unity's default.
        static bool Queryable(Collider c, int layerMask)
        {
            return (layerMask & (1 << c.gameObject.layer)) != 0;
        }

        static bool Alive(Component c)
        {
            return c != null && c.gameObject != null && c.gameObject.activeInHierarchy;
        }

        static List<Collider> LiveColliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (Alive(c) && c.enabled) list.Add(c);
            return list;
        }

        // ---------------------------------------------------------------- simulation

        sealed class Pair
        {
            public Collider A, B;
            public bool Trigger;
            public Vector3 Point;
        }

        static Dictionary<long, Pair> sPairs = new Dictionary<long, Pair>();

        static long Key(Collider a, Collider b)
        {
            return ((long)a.GetInstanceID() << 32) ^ (uint)b.GetInstanceID();
        }

        /// <summary>
        /// One physics step of `step` seconds (in sub-steps): queued forces, gravity, drag, motion, contact
        /// resolution with friction and a simple impulse, resting bodies stopped at exactly zero; then
        /// OnCollisionEnter/Stay/Exit and OnTriggerEnter/Stay/Exit sent to both sides.
        /// </summary>
        public static void Simulate(float step)
        {
            if (step <= 0f) return;
            List<Collider> cols = LiveColliders();
            List<Rigidbody> bodies = new List<Rigidbody>();
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
                if (Alive(rb)) bodies.Add(rb);
            Rigidbody[] owner = new Rigidbody[cols.Count];
            for (int i = 0; i < cols.Count; i++)
            {
                Rigidbody rb = cols[i].attachedRigidbody;
                owner[i] = Alive(rb) ? rb : null;
            }

            foreach (Rigidbody rb in bodies)
            {
                if (!rb.isKinematic)
                {
                    rb.mVelocity = rb.FreezeLinear(rb.mVelocity + rb.mForceAccel * step + rb.mForceDeltaV);
                    rb.angularVelocity = rb.FreezeAngular(rb.mAngularVelocity + rb.mTorqueAccel * step + rb.mTorqueDeltaW);
                }
                rb.mForceAccel = rb.mForceDeltaV = rb.mTorqueAccel = rb.mTorqueDeltaW = Vector3.zero;
            }

            Dictionary<long, Pair> current = new Dictionary<long, Pair>();
            // Unity's Physics.Simulate runs one solver step of the given length; this splits it
            // into equal sub-steps of at most MaxSubStep. For example, 0.02 gives ceil(4.8 −
            // 0.0001) = 5 sub-steps of 0.004 s, and the small subtraction keeps an exact multiple
            // such as 1/60 at 4 rather than 5.
            int n = Mathf.Max(1, Mathf.CeilToInt(step / MaxSubStep - 1e-4f));
            float h = step / n;
            PhysicsShape[] shapes = new PhysicsShape[cols.Count];
            Bounds[] boxes = new Bounds[cols.Count];
            for (int k = 0; k < n; k++)
            {
                foreach (Rigidbody rb in bodies)
                {
                    rb.mGrounded = false;
                    if (rb.isKinematic) continue;
                    Vector3 v = rb.mVelocity, w = rb.mAngularVelocity;
                    if (rb.useGravity) v += sGravity * h;
                    w *= Mathf.Max(0f, 1f - Rigidbody.AngularDrag * h);
                    rb.mVelocity = v = rb.FreezeLinear(v);
                    rb.angularVelocity = rb.FreezeAngular(w);
                    w = rb.mAngularVelocity;
                    Transform t = rb.transform;
                    if (v != Vector3.zero) t.position += v * h;
                    float wm = w.magnitude;
                    if (wm > 0f) t.rotation = Quaternion.AngleAxis(wm * h * Mathf.Rad2Deg, w / wm) * t.rotation;
                }
                for (int i = 0; i < cols.Count; i++)
                {
                    shapes[i] = PhysicsShape.Of(cols[i]);
                    boxes[i] = shapes[i].WorldBounds();
                    boxes[i].Expand(Slop * 2f);
                }
                for (int i = 0; i < cols.Count; i++)
                {
                    for (int j = i + 1; j < cols.Count; j++)
                    {
                        Rigidbody ra = owner[i], rb = owner[j];
                        if (ra != null && ra == rb) continue;
                        bool dynA = ra != null && !ra.isKinematic, dynB = rb != null && !rb.isKinematic;
                        bool trigger = cols[i].isTrigger || cols[j].isTrigger;
                        if (trigger ? (ra == null && rb == null) : (!dynA && !dynB)) continue;
                        if (!boxes[i].Intersects(boxes[j])) continue;
                        if (dynA && ra.mVelocity != Vector3.zero || dynB && rb.mVelocity != Vector3.zero)
                        {
                            shapes[i] = PhysicsShape.Of(cols[i]);
                            shapes[j] = PhysicsShape.Of(cols[j]);
                        }
                        Vector3 nrm, pt; float depth;
                        if (!PhysicsShape.Test(shapes[i], shapes[j], Slop, out nrm, out depth, out pt)) continue;
                        long key = Key(cols[i], cols[j]);
                        if (!current.ContainsKey(key))
                            current[key] = new Pair { A = cols[i], B = cols[j], Trigger = trigger, Point = pt };
                        if (trigger) continue;
                        if (depth > 0f) Resolve(dynA ? ra : null, dynB ? rb : null, cols[i], cols[j], shapes[i], shapes[j], nrm, depth);
                    }
                }
            }

            foreach (Rigidbody rb in bodies)
            {
                if (rb.isKinematic || !rb.mGrounded) continue;
                // Unity puts bodies to sleep by a mass-normalized kinetic energy threshold
                // (sleepThreshold); here a body held up by a contact in this step stops at once
                // when its linear and angular speeds are both under 0.1.
                if (rb.mVelocity.sqrMagnitude < SleepSpeed * SleepSpeed && rb.mAngularVelocity.sqrMagnitude < SleepSpeed * SleepSpeed)
                {
                    rb.mVelocity = Vector3.zero;
                    rb.mAngularVelocity = Vector3.zero;
                }
            }

            Dictionary<long, Pair> previous = sPairs;
            sPairs = current;
            foreach (KeyValuePair<long, Pair> kv in current)
            {
                Pair p = kv.Value;
                bool stay = previous.ContainsKey(kv.Key);
                if (p.Trigger) SendTrigger(p, stay ? "OnTriggerStay" : "OnTriggerEnter");
                else SendCollision(p, stay ? "OnCollisionStay" : "OnCollisionEnter");
            }
            foreach (KeyValuePair<long, Pair> kv in previous)
            {
                if (current.ContainsKey(kv.Key)) continue;
                Pair p = kv.Value;
                if (p.A == null || p.B == null) continue;
                if (p.Trigger) SendTrigger(p, "OnTriggerExit");
                else SendCollision(p, "OnCollisionExit");
            }
        }

        // Every collider has the default material: dynamic friction 0.6, no bounce.
        const float Friction = 0.6f, Bounce = 0f;

        // Pushes the bodies apart along n (from A to B) and applies a normal impulse with restitution and Coulomb friction.
        static void Resolve(Rigidbody A, Rigidbody B, Collider ca, Collider cb, PhysicsShape sa, PhysicsShape sb, Vector3 n, float depth)
        {
            // Unity's solver also turns contact impulses into torque through the contact point;
            // this one changes only linear velocity, and changes spin only through SpinFriction on
            // a body resting on top.
            float ia = A != null ? A.InverseMass : 0f, ib = B != null ? B.InverseMass : 0f, sum = ia + ib;
            if (sum <= 0f) return;
            // A body whose centre is beyond the edge of what it rests on gets no support and tips off.
            if (A != null && n.y < -0.5f && OverEdge(sa, sb) || B != null && n.y > 0.5f && OverEdge(sb, sa)) return;
            Vector3 corr = n * (depth / sum);
            if (A != null) A.transform.position -= A.FreezeLinear(corr * ia);
            if (B != null) B.transform.position += B.FreezeLinear(corr * ib);
            if (A != null && -n.y > 0.5f) A.mGrounded = true;
            if (B != null && n.y > 0.5f) B.mGrounded = true;

            Vector3 va = A != null ? A.mVelocity : Vector3.zero, vb = B != null ? B.mVelocity : Vector3.zero;
            float vn = Vector3.Dot(vb - va, n);
            if (vn >= 0f) return;
            float e = Bounce, mu = Friction;
            float j = -(1f + e) * vn / sum;
            va -= n * (j * ia);
            vb += n * (j * ib);
            Vector3 vr = vb - va, vt = vr - n * Vector3.Dot(vr, n);
            float vtl = vt.magnitude;
            if (vtl > 1e-9f)
            {
                float jt = Mathf.Min(vtl / sum, mu * j);
                Vector3 tdir = vt / vtl;
                va += tdir * (jt * ia);
                vb -= tdir * (jt * ib);
            }
            if (A != null)
            {
                A.mVelocity = A.FreezeLinear(va);
                if (-n.y > 0.5f) A.mAngularVelocity = SpinFriction(A.mAngularVelocity, mu * j * ia, sa);
            }
            if (B != null)
            {
                B.mVelocity = B.FreezeLinear(vb);
                if (n.y > 0.5f) B.mAngularVelocity = SpinFriction(B.mAngularVelocity, mu * j * ib, sb);
            }
        }

        static bool OverEdge(PhysicsShape top, PhysicsShape support)
        {
            Vector3 d = support.ClosestPoint(top.C) - top.C;
            return d.x * d.x + d.z * d.z > 1e-6f;
        }

        // Friction on a body resting on a surface slows its spin as it would a disc of the shape's size.
        static Vector3 SpinFriction(Vector3 w, float dv, PhysicsShape s)
        {
            Bounds b = s.WorldBounds();
            float r = Mathf.Max(0.05f, Mathf.Max(b.extents.x, b.extents.z));
            return Vector3.MoveTowards(w, Vector3.zero, dv * (4f / 3f) / r);
        }

        static void SendTrigger(Pair p, string message)
        {
            Send(p.A, message, p.B);
            Send(p.B, message, p.A);
        }

        static void SendCollision(Pair p, string message)
        {
            Send(p.A, message, MakeCollision(p.B, p));
            Send(p.B, message, MakeCollision(p.A, p));
        }

        static Collision MakeCollision(Collider other, Pair p)
        {
            // Unity fills contacts with every contact point of the pair; this stub always gives
            // one, the point recorded when the pair was first found during this step.
            ContactPoint cp = new ContactPoint { mPoint = p.Point };
            return new Collision { mCollider = other, mContacts = new[] { cp } };
        }

        // To the collider's object, and to its Rigidbody's object when that is another one.
        static void Send(Collider self, string message, object arg)
        {
            if (self == null || self.gameObject == null) return;
            GameObject go = self.gameObject;
            Rigidbody rb = self.attachedRigidbody;
            go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            if (rb != null && rb.gameObject != null && rb.gameObject != go)
                rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }
    }
}
