// Part of the plain stand-in for the Unity engine: the frame loop host (messages, coroutines, invokes, destroys).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every Step moves the clocks on by exactly this 1/30 second, unlike Unity, which measures
        /// the real time each frame took; the sleep at the end of Step never changes the clock.
        /// </summary>
        public const float FrameTime = 1f / 30f;
        public static event Action BeforeUpdate;
        public static event Action AfterFrame;
        public static event Action Resetting;
        public static bool QuitRequested;
        // A phone frame takes real time, so replies from sockets and downloads arrive between frames (setting GAME_FRAME_SLEEP_MS, default 1).
        public static int FrameSleepMs = int.Parse(Environment.GetEnvironmentVariable("GAME_FRAME_SLEEP_MS") ?? "1");
        public static bool CreatingAssets;
        public static NetworkReachability Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        internal sealed class Inv
        {
            internal MonoBehaviour owner;
            internal string name;
            internal double next;
            internal float rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> comps = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Inv> invokes = new List<Inv>();
        static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static double fixedTime;
        static bool inFrame;

        public static void Run(int frames)
        {
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        public static bool RunUntil(Func<bool> done, int maxFrames)
        {
            for (int i = 0; i < maxFrames && !done() && !QuitRequested; i++) Step();
            return done();
        }

        public static void Step()
        {
            Time.unscaledDeltaTime = FrameTime;
            Time.unscaledNow += FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.now += Time.deltaTime;
            Time.frameCount++;
            inFrame = true;
            BeforeUpdate?.Invoke();
            foreach (Component c in comps.ToArray())
                if (c.on && !c.started && !c.destroyed) { c.started = true; Call(c, "Start"); }
            float dt = Time.deltaTime;
            Time.deltaTime = Time.fixedDeltaTime;
            while (fixedTime + Time.fixedDeltaTime <= Time.now + 1e-6) { fixedTime += Time.fixedDeltaTime; Each("FixedUpdate"); }
            Time.deltaTime = dt;
            Each("Update");
            RunCoroutines(false);
            RunInvokes();
            Each("LateUpdate");
            // OnGUI gets exactly one call per frame here, while Unity calls it once per GUI event,
            // which is usually several times in a frame.
            Each("OnGUI");
            inFrame = false;
            RunCoroutines(true);
            List<(Object obj, double at)> due;
            while ((due = doomed.Where(d => d.at <= Time.now + 1e-6).ToList()).Count > 0)
            {
                doomed.RemoveAll(due.Contains);
                foreach (var d in due) if (!d.obj.destroyed) DestroyNow(d.obj);
            }
            comps.RemoveAll(c => c.destroyed);
            objects.RemoveAll(g => g.destroyed);
            AfterFrame?.Invoke();
            if (FrameSleepMs > 0) System.Threading.Thread.Sleep(FrameSleepMs);
        }

        public static void Reset()
        {
            Resetting?.Invoke();
            foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.comps) c.destroyed = true; }
            objects.Clear();
            comps.Clear();
            coroutines.Clear();
            invokes.Clear();
            doomed.Clear();
            Time.Reset();
            // Reset always reseeds Random with the same fixed seed, so every run after a reset
            // draws the same numbers; Unity has no such reset and seeds its generator differently
            // at startup.
            Random.InitState(Random.DefaultSeed);
            fixedTime = 0;
            inFrame = false;
            QuitRequested = CreatingAssets = false;
            Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.handler = null;
        }

        public static void SendToAll(string message, object arg)
        {
            foreach (Component c in comps.ToArray())
                if (c.on && !c.destroyed && c is MonoBehaviour) Call(c, message, arg, true);
        }

        static void Each(string message)
        {
            foreach (Component c in comps.ToArray())
                if (c.on && c.started && !c.destroyed) Call(c, message);
        }

        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out MethodInfo m)) return m;
            for (int pass = 0; pass < 2 && m == null; pass++)
                for (Type t = type; t != null && t != typeof(Component) && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && !x.IsGenericMethod && (pass == 0 ? x.GetParameters().Length == argc : x.GetParameters().Length <= 1));
            return methods[(type, name, argc)] = m;
        }

        internal static bool Call(Component c, string name, object arg = null, bool withArg = false)
        {
            MethodInfo m = FindMethod(c.GetType(), name, withArg && arg != null ? 1 : 0);
            if (m == null) return false;
            try
            {
                object r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e, name);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return true;
        }

        static bool Enabled(Component c) => !(c is Behaviour b) || b.m_enabled;

        internal static void Activate(Component c)
        {
            if (c.destroyed || c.go.isAsset) return;
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (!c.on && !c.destroyed && Enabled(c) && c.go.activeInHierarchy) { c.on = true; Call(c, "OnEnable"); }
        }

        internal static void Deactivate(Component c, bool stopRoutines)
        {
            if (c.on) { c.on = false; Call(c, "OnDisable"); }
            if (stopRoutines && c is MonoBehaviour m) StopCoroutines(m, _ => true);
        }

        internal static void Propagate(GameObject g, bool on)
        {
            foreach (Component c in g.comps.ToArray())
            {
                if (on && !g.activeInHierarchy) return;
                if (on) Activate(c);
                else Deactivate(c, true);
            }
            foreach (Transform ch in g.transform.children.ToArray()) if (ch.go.m_active) Propagate(ch.go, on);
        }

        internal static void QueueDestroy(Object o, float t) => doomed.Add((o, Time.now + t));

        internal static void DestroyNow(Object o)
        {
            if (o is GameObject g)
            {
                if (!g.isAsset && g.activeInHierarchy) Propagate(g, false);
                Transform t = g.transform;
                t.parentT?.children.Remove(t);
                t.parentT = null;
                Kill(g);
            }
            else if (o is Transform) Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
            else if (o is Component c)
            {
                if ((object)c.go != null && !c.go.isAsset)
                {
                    Deactivate(c, true);
                    if (c.awoken) Call(c, "OnDestroy");
                }
                c.destroyed = true;
                c.go?.comps.Remove(c);
            }
            else o.destroyed = true;
            invokes.RemoveAll(i => i.owner.destroyed);
        }

        static void Kill(GameObject g)
        {
            foreach (Component c in g.comps.ToArray())
            {
                if (c.awoken && !g.isAsset && !(c is Transform)) Call(c, "OnDestroy");
                c.destroyed = true;
                if (c is MonoBehaviour m) StopCoroutines(m, _ => true);
            }
            foreach (Transform ch in g.transform.children.ToArray()) Kill(ch.go);
            g.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour m, IEnumerator routine, string name)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (m.destroyed || (object)m.go == null || m.go.isAsset || !m.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + m.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = m, routine = routine, name = name };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour m, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines) if (ReferenceEquals(c.owner, m) && which(c)) c.done = true;
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more || c.done)
            {
                c.done = true;
                foreach (Coroutine p in coroutines.ToArray()) if (!p.done && p.wait == c) Advance(p);
                return;
            }
            object y = c.routine.Current;
            c.wait = y;
            c.frame = Time.frameCount;
            if (y is WaitForSeconds w) c.until = Time.now + w.seconds;
            else if (y is WaitForEndOfFrame && !inFrame) c.frame++;
            else if (y is IEnumerator e && !(y is CustomYieldInstruction)) c.wait = StartCoroutine(c.owner, e, null);
        }

        static bool Ready(Coroutine c, bool eof)
        {
            if (c.wait is WaitForEndOfFrame) return eof && Time.frameCount >= c.frame;
            if (eof || Time.frameCount <= c.frame) return false;
            switch (c.wait)
            {
                case WaitForSeconds _: return Time.now >= c.until - 1e-6;
                case Coroutine k: return k.done;
                case CustomYieldInstruction ci: return !ci.keepWaiting;
                case AsyncOperation a: return a.isDone;
                default: return true;
            }
        }

        static void RunCoroutines(bool eof)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed) c.done = true;
                else if (Ready(c, eof)) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void AddInvoke(MonoBehaviour m, string name, float time, float rate) =>
            invokes.Add(new Inv { owner = m, name = name, next = Time.now + time, rate = rate });

        static void RunInvokes()
        {
            foreach (Inv i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || Time.now < i.next - 1e-6) continue;
                if (i.rate > 0) i.next += i.rate;
                else invokes.Remove(i);
                if (i.owner.destroyed) invokes.Remove(i);
                else if (!Call(i.owner, i.name)) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.name + " couldn't be called.");
            }
        }
    }
}
