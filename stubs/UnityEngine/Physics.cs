// Part of the plain stand-in for the Unity engine: colliders, raycasts and trigger messages (no dynamics).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    // A collider in world space: a box (centre c, unit axes a0..a2, half sizes h) or a capsule/sphere (segment p0-p1, radius r).
    internal struct Shape
    {
        public bool box;
        public Vector3 c, a0, a1, a2, h, p0, p1;
        public float r, bound;
    }

    internal static class Geo
    {
        static float Clamp01(float v) => v < 0 ? 0 : v > 1 ? 1 : v;

        // Squared distance between segments p1-q1 and p2-q2; s and t are the closest points' fractions.
        public static float SegSeg(Vector3 p1, Vector3 q1, Vector3 p2, Vector3 q2, out float s, out float t)
        {
            Vector3 d1 = q1 - p1, d2 = q2 - p2, r = p1 - p2;
            float a = Vector3.Dot(d1, d1), e = Vector3.Dot(d2, d2), f = Vector3.Dot(d2, r), c = Vector3.Dot(d1, r), b = Vector3.Dot(d1, d2);
            if (a < 1e-9f && e < 1e-9f) { s = t = 0; }
            else if (a < 1e-9f) { s = 0; t = Clamp01(f / e); }
            else if (e < 1e-9f) { t = 0; s = Clamp01(-c / a); }
            else
            {
                float den = a * e - b * b;
                s = den > 1e-9f ? Clamp01((b * f - c * e) / den) : 0;
                t = (b * s + f) / e;
                if (t < 0) { t = 0; s = Clamp01(-c / a); }
                else if (t > 1) { t = 1; s = Clamp01((b - c) / a); }
            }
            return (p1 + d1 * s - (p2 + d2 * t)).sqrMagnitude;
        }

        static Vector3 Local(Shape b, Vector3 p)
        {
            Vector3 d = p - b.c;
            return new Vector3(Vector3.Dot(d, b.a0), Vector3.Dot(d, b.a1), Vector3.Dot(d, b.a2));
        }

        static float PointBox(Shape b, Vector3 p)
        {
            Vector3 l = Local(b, p);
            return new Vector3(Math.Max(Math.Abs(l.x) - b.h.x, 0), Math.Max(Math.Abs(l.y) - b.h.y, 0), Math.Max(Math.Abs(l.z) - b.h.z, 0)).sqrMagnitude;
        }

        static float Proj(Shape s, Vector3 l) => s.h.x * Math.Abs(Vector3.Dot(s.a0, l)) + s.h.y * Math.Abs(Vector3.Dot(s.a1, l)) + s.h.z * Math.Abs(Vector3.Dot(s.a2, l));

        public static bool Overlap(Shape a, Shape b)
        {
            if ((a.c - b.c).magnitude > a.bound + b.bound) return false;
            float s, t;
            if (!a.box && !b.box) return SegSeg(a.p0, a.p1, b.p0, b.p1, out s, out t) <= (a.r + b.r) * (a.r + b.r);
            if (!a.box || !b.box)
            {
                Shape seg = a.box ? b : a, box = a.box ? a : b;
                // Unlike Unity's exact test, a capsule or sphere meets a box only when one of 17
                // evenly spaced points on its segment lies within its radius of the box.
                for (int i = 0; i <= 16; i++) if (PointBox(box, seg.p0 + (seg.p1 - seg.p0) * (i / 16f)) <= seg.r * seg.r) return true;
                return false;
            }
            var axes = new List<Vector3> { a.a0, a.a1, a.a2, b.a0, b.a1, b.a2 };
            foreach (Vector3 u in new[] { a.a0, a.a1, a.a2 })
                foreach (Vector3 v in new[] { b.a0, b.a1, b.a2 })
                    if (Vector3.Cross(u, v).sqrMagnitude > 1e-6f) axes.Add(Vector3.Cross(u, v));
            return axes.TrueForAll(l => Math.Abs(Vector3.Dot(b.c - a.c, l)) <= Proj(a, l) + Proj(b, l));
        }

        // Distance along the ray (unit dir) to the shape, or -1 (a ray starting inside hits nothing, as in the engine).
        public static float Ray(Shape sh, Vector3 o, Vector3 dir, float max)
        {
            float s, t;
            if (sh.box)
            {
                Vector3 lo = Local(sh, o), ld = new Vector3(Vector3.Dot(dir, sh.a0), Vector3.Dot(dir, sh.a1), Vector3.Dot(dir, sh.a2));
                float near = float.MinValue, far = float.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    if (Math.Abs(ld[i]) < 1e-9f)
                    {
                        if (Math.Abs(lo[i]) > sh.h[i]) return -1;
                        continue;
                    }
                    s = (-sh.h[i] - lo[i]) / ld[i];
                    t = (sh.h[i] - lo[i]) / ld[i];
                    near = Math.Max(near, Math.Min(s, t));
                    far = Math.Min(far, Math.Max(s, t));
                }
                return near > far || near < 0 || near > max ? -1 : near;
            }
            // Unlike Unity, a capsule or sphere is searched for only up to a million units along
            // the ray, even when maxDistance is infinite, while boxes have no such cap.
            float len = Math.Min(max, 1e6f), dd = SegSeg(o, o + dir * len, sh.p0, sh.p1, out s, out t);
            if (dd > sh.r * sh.r) return -1;
            float dist = s * len - (float)Math.Sqrt(sh.r * sh.r - dd);
            return dist >= 0 ? dist : SegSeg(o, o, sh.p0, sh.p1, out s, out t) <= sh.r * sh.r ? -1 : 0;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        public Collider()
        {
            Engine.BeforeUpdate -= Physics.Step;
            Engine.BeforeUpdate += Physics.Step;
        }

        /// <summary>
        /// A collider type without its own shape, such as a plain Collider, becomes a zero-radius
        /// point at the world origin here, unlike Unity, where each collider type has real
        /// geometry.
        /// </summary>
        internal virtual Shape World() => new Shape();

        // A capsule along local axis direction (0 x, 1 y, 2 z); a sphere is one of height 0.
        internal Shape Swept(Vector3 center, int direction, float height, float radius)
        {
            Vector3 sc = transform.lossyScale, axis = Vector3.zero;
            axis[direction] = 1;
            sc = new Vector3(Math.Abs(sc.x), Math.Abs(sc.y), Math.Abs(sc.z));
            var s = new Shape { c = transform.TransformPoint(center), r = radius * Math.Max(sc[(direction + 1) % 3], sc[(direction + 2) % 3]) };
            float half = Math.Max(height * sc[direction] / 2f - s.r, 0);
            axis = transform.rotation * axis * half;
            s.p0 = s.c - axis;
            s.p1 = s.c + axis;
            s.bound = half + s.r;
            return s;
        }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }

        internal override Shape World()
        {
            Quaternion q = transform.rotation;
            Vector3 sc = transform.lossyScale;
            var s = new Shape { box = true, c = transform.TransformPoint(center), a0 = q * Vector3.right, a1 = q * Vector3.up, a2 = q * Vector3.forward };
            s.h = new Vector3(Math.Abs(size.x * sc.x) / 2f, Math.Abs(size.y * sc.y) / 2f, Math.Abs(size.z * sc.z) / 2f);
            s.bound = s.h.magnitude;
            return s;
        }
    }

    public sealed class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;

        internal override Shape World() => Swept(center, direction, height, radius);
    }

    public sealed class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override Shape World() => Swept(center, 1, 0, radius);
    }

    public sealed class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Transform transform => collider == null ? null : collider.transform;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;
        static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

        static Physics()
        {
            Engine.Resetting += () => touching.Clear();
        }

        static List<Collider> Live() => new List<Collider>(Array.FindAll(Object.FindObjectsOfType<Collider>(), c => c.enabled));

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (Collider c in Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float d = Geo.Ray(c.World(), ray.origin, ray.direction, maxDistance);
                if (d >= 0 && d < best)
                {
                    best = d;
                    hitInfo = new RaycastHit { collider = c, point = ray.GetPoint(d), distance = d };
                }
            }
            return hitInfo.collider != null;
        }

        static Rigidbody Body(Collider c)
        {
            for (Transform t = c.transform; t != null; t = t.parent) if (t.GetComponent<Rigidbody>() != null) return t.GetComponent<Rigidbody>();
            return null;
        }

        // Each frame: OnTriggerEnter/Stay/Exit(Collider) for pairs where one is a trigger and one has a Rigidbody.
        internal static void Step()
        {
            // Unlike Unity, which raises trigger messages in its fixed physics step, this runs
            // from Engine.BeforeUpdate, so OnTriggerStay comes once per frame.
            List<Collider> cols = Live();
            var shapes = cols.ConvertAll(c => c.World());
            var bodies = cols.ConvertAll(Body);
            var now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger)) continue;
                    if (bodies[i] == null ? bodies[j] == null : bodies[i] == bodies[j]) continue;
                    if (!Geo.Overlap(shapes[i], shapes[j])) continue;
                    now.Add(RuntimeHelpers.GetHashCode(a) <= RuntimeHelpers.GetHashCode(b) ? Tuple.Create(a, b) : Tuple.Create(b, a));
                }
            }
            var old = touching;
            touching = now;
            foreach (var p in now) Send(p, old.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var p in old) if (!now.Contains(p) && cols.Contains(p.Item1) && cols.Contains(p.Item2)) Send(p, "OnTriggerExit");
        }

        static void Send(Tuple<Collider, Collider> p, string message)
        {
            if (p.Item1 == null || p.Item2 == null) return;
            p.Item1.gameObject.SendMessage(message, p.Item2, SendMessageOptions.DontRequireReceiver);
            if (p.Item1 == null || p.Item2 == null) return;
            p.Item2.gameObject.SendMessage(message, p.Item1, SendMessageOptions.DontRequireReceiver);
        }
    }
}
