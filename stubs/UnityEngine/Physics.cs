// Part of the plain stand-in for the Unity engine: colliders, raycasts and trigger messages (no dynamics).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal struct Shape
    {
        public bool box;
        public Vector3 c, a0, a1, a2, h, p0, p1;
        public float r, bound;
    }

    internal static class Geo
    {
        public static readonly Vector3 X = new Vector3(1, 0, 0), Y = new Vector3(0, 1, 0), Z = new Vector3(0, 0, 1);

        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
        public static float Len(Vector3 a) { return (float)Math.Sqrt(Dot(a, a)); }
        public static Vector3 Norm(Vector3 a) { float l = Len(a); return l > 1e-9f ? a * (1f / l) : a; }
        static float Clamp01(float v) { return v < 0 ? 0 : v > 1 ? 1 : v; }

        public static Vector3 Rot(Quaternion q, Vector3 v)
        {
            float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
            return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
        }

        public static Vector3 Scale(Transform t)
        {
            Vector3 s = new Vector3(1, 1, 1);
            for (; t != null; t = t.parent) s = new Vector3(s.x * t.localScale.x, s.y * t.localScale.y, s.z * t.localScale.z);
            return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
        }

        // Squared distance between segments p1-q1 and p2-q2; s and t are the closest points' fractions.
        public static float SegSeg(Vector3 p1, Vector3 q1, Vector3 p2, Vector3 q2, out float s, out float t)
        {
            Vector3 d1 = q1 - p1, d2 = q2 - p2, r = p1 - p2;
            float a = Dot(d1, d1), e = Dot(d2, d2), f = Dot(d2, r), c = Dot(d1, r), b = Dot(d1, d2);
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
            Vector3 d = p1 + d1 * s - (p2 + d2 * t);
            return Dot(d, d);
        }

        static Vector3 Local(Shape b, Vector3 p)
        {
            Vector3 d = p - b.c;
            return new Vector3(Dot(d, b.a0), Dot(d, b.a1), Dot(d, b.a2));
        }

        static float PointBox(Shape b, Vector3 p)
        {
            Vector3 l = Local(b, p);
            float x = Math.Max(Math.Abs(l.x) - b.h.x, 0), y = Math.Max(Math.Abs(l.y) - b.h.y, 0), z = Math.Max(Math.Abs(l.z) - b.h.z, 0);
            return x * x + y * y + z * z;
        }

        static float Proj(Shape s, Vector3 l)
        {
            return s.h.x * Math.Abs(Dot(s.a0, l)) + s.h.y * Math.Abs(Dot(s.a1, l)) + s.h.z * Math.Abs(Dot(s.a2, l));
        }

        public static bool Overlap(Shape a, Shape b)
        {
            if (Len(a.c - b.c) > a.bound + b.bound) return false;
            if (!a.box && !b.box)
            {
                float s, t;
                return SegSeg(a.p0, a.p1, b.p0, b.p1, out s, out t) <= (a.r + b.r) * (a.r + b.r);
            }
            if (!a.box || !b.box)
            {
                Shape seg = a.box ? b : a, box = a.box ? a : b;
                for (int i = 0; i <= 16; i++)
                {
                    if (PointBox(box, seg.p0 + (seg.p1 - seg.p0) * (i / 16f)) <= seg.r * seg.r) return true;
                }
                return false;
            }
            var axes = new List<Vector3> { a.a0, a.a1, a.a2, b.a0, b.a1, b.a2 };
            foreach (Vector3 u in new[] { a.a0, a.a1, a.a2 })
            {
                foreach (Vector3 v in new[] { b.a0, b.a1, b.a2 })
                {
                    Vector3 w = Cross(u, v);
                    if (Dot(w, w) > 1e-6f) axes.Add(w);
                }
            }
            foreach (Vector3 l in axes)
            {
                if (Math.Abs(Dot(b.c - a.c, l)) > Proj(a, l) + Proj(b, l)) return false;
            }
            return true;
        }

        // Distance along the ray (unit dir) to the shape, or -1 (a ray starting inside hits nothing, as in the engine).
        public static float Ray(Shape sh, Vector3 o, Vector3 dir, float max)
        {
            if (sh.box)
            {
                Vector3 lo = Local(sh, o), ld = new Vector3(Dot(dir, sh.a0), Dot(dir, sh.a1), Dot(dir, sh.a2));
                float near = float.MinValue, far = float.MaxValue;
                float[] po = { lo.x, lo.y, lo.z }, pd = { ld.x, ld.y, ld.z }, ph = { sh.h.x, sh.h.y, sh.h.z };
                for (int i = 0; i < 3; i++)
                {
                    if (Math.Abs(pd[i]) < 1e-9f)
                    {
                        if (Math.Abs(po[i]) > ph[i]) return -1;
                        continue;
                    }
                    float t1 = (-ph[i] - po[i]) / pd[i], t2 = (ph[i] - po[i]) / pd[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                return near > far || near < 0 || near > max ? -1 : near;
            }
            float s, t, len = Math.Min(max, 1e6f);
            float dd = SegSeg(o, o + dir * len, sh.p0, sh.p1, out s, out t);
            if (dd > sh.r * sh.r) return -1;
            float dist = s * len - (float)Math.Sqrt(sh.r * sh.r - dd);
            if (dist >= 0) return dist;
            return SegSeg(o, o, sh.p0, sh.p1, out s, out t) <= sh.r * sh.r ? -1 : 0;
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

        internal virtual Shape World() { return new Shape(); }

        internal Shape Swept(Vector3 center, int direction, float height, float radius)
        {
            Transform t = transform;
            Vector3 sc = Geo.Scale(t), axis = direction == 0 ? Geo.X : direction == 1 ? Geo.Y : Geo.Z;
            float along = direction == 0 ? sc.x : direction == 1 ? sc.y : sc.z;
            float across = direction == 0 ? Math.Max(sc.y, sc.z) : direction == 1 ? Math.Max(sc.x, sc.z) : Math.Max(sc.x, sc.y);
            var s = new Shape { r = radius * across };
            float half = Math.Max(height * along / 2f - s.r, 0);
            s.c = t.position + Geo.Rot(t.rotation, new Vector3(center.x * sc.x, center.y * sc.y, center.z * sc.z));
            axis = Geo.Rot(t.rotation, axis);
            s.p0 = s.c - axis * half;
            s.p1 = s.c + axis * half;
            s.bound = half + s.r;
            return s;
        }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = new Vector3(1, 1, 1);
        public Vector3 center { get; set; }

        internal override Shape World()
        {
            Transform t = transform;
            Quaternion q = t.rotation;
            Vector3 sc = Geo.Scale(t);
            var s = new Shape { box = true, a0 = Geo.Rot(q, Geo.X), a1 = Geo.Rot(q, Geo.Y), a2 = Geo.Rot(q, Geo.Z) };
            s.c = t.position + Geo.Rot(q, new Vector3(center.x * sc.x, center.y * sc.y, center.z * sc.z));
            s.h = new Vector3(Math.Abs(size.x) * sc.x / 2f, Math.Abs(size.y) * sc.y / 2f, Math.Abs(size.z) * sc.z / 2f);
            s.bound = Geo.Len(s.h);
            return s;
        }
    }

    public sealed class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;

        internal override Shape World() { return Swept(center, direction, height, radius); }
    }

    public sealed class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override Shape World() { return Swept(center, 1, 0, radius); }
    }

    public sealed class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;
        static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

        static Physics()
        {
            Engine.Resetting += () => touching.Clear();
        }

        static List<Collider> Live()
        {
            var list = new List<Collider>();
            foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
            {
                var c = (Collider)o;
                if (c.enabled && c.gameObject.activeInHierarchy) list.Add(c);
            }
            return list;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = Geo.Norm(ray.direction);
            float best = float.MaxValue;
            foreach (Collider c in Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float d = Geo.Ray(c.World(), ray.origin, dir, maxDistance);
                if (d >= 0 && d < best)
                {
                    best = d;
                    hitInfo = new RaycastHit { collider = c, point = ray.origin + dir * d, distance = d };
                }
            }
            return hitInfo.collider != null;
        }

        static Rigidbody Body(Collider c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
            {
                Rigidbody r = t.GetComponent<Rigidbody>();
                if (r != null) return r;
            }
            return null;
        }

        // Each frame: OnTriggerEnter/Stay/Exit(Collider) for pairs where one is a trigger and one has a Rigidbody.
        internal static void Step()
        {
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
                    bool order = RuntimeHelpers.GetHashCode(a) <= RuntimeHelpers.GetHashCode(b);
                    now.Add(order ? Tuple.Create(a, b) : Tuple.Create(b, a));
                }
            }
            var old = touching;
            touching = now;
            var live = new HashSet<Collider>(cols);
            foreach (var p in now) Send(p, old.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var p in old)
            {
                if (!now.Contains(p) && live.Contains(p.Item1) && live.Contains(p.Item2)) Send(p, "OnTriggerExit");
            }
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
