// Part of the plain stand-in for the Unity engine: UnityEngine.Object (lifetime, cloning, "destroyed equals null").
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal bool destroyed;
        internal string m_name = "";
        readonly int id = ++nextId;

        public string name
        {
            get => this is Component c && (object)c.go != null ? c.go.m_name : m_name;
            set { if (this is Component c && (object)c.go != null) c.go.m_name = value; else m_name = value; }
        }
        public int GetInstanceID() => id;
        public override int GetHashCode() => id;
        public override bool Equals(object o) => o is Object x ? this == x : o == null && destroyed;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        static bool Alive(Object o) => (object)o != null && !o.destroyed;
        public static bool operator ==(Object x, Object y) { bool a = Alive(x), b = Alive(y); return a && b ? ReferenceEquals(x, y) : a == b; }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object exists) => Alive(exists);

        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t)
        {
            if (!Alive(obj)) return;
            if ((obj as GameObject ?? (obj as Component)?.go)?.isAsset == true) Debug.LogError("Destroying assets is not permitted to avoid data loss.");
            else Engine.QueueDestroy(obj, t);
        }
        public static void DestroyObject(Object obj) => Destroy(obj, 0);
        public static void DestroyObject(Object obj, float t) => Destroy(obj, t);
        public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);
        /// <summary>
        /// allowDestroyingAssets is ignored here, so assets are destroyed as well, unlike Unity,
        /// which refuses to destroy an asset unless that argument is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { if (Alive(obj)) Engine.DestroyNow(obj); }
        /// <summary>
        /// Empty in this stub, unlike Unity, which marks the object to survive scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type type)
        {
            if (type == typeof(GameObject)) return Engine.objects.Where(g => !g.destroyed && g.activeInHierarchy).ToArray();
            return Engine.comps.Where(c => !c.destroyed && type.IsInstanceOfType(c) && c.go.activeInHierarchy).ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object o = Instantiate(original);
            Transform t = o is GameObject g ? g.transform : (o as Component)?.transform;
            if ((object)t != null) { t.position = position; t.rotation = rotation; }
            return o;
        }
        public static Object Instantiate(Object original)
        {
            if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (original is GameObject || original is Component)
            {
                GameObject src = original as GameObject ?? ((Component)original).go;
                GameObject root = CloneTree(src, null, map);
                foreach (var p in map.ToArray())
                    if (p.Key is Component c && !(c is Transform)) CopyFields(c, (Component)p.Value, map);
                root.m_name = src.m_name + "(Clone)";
                if (!root.isAsset && root.activeSelf) Engine.Propagate(root, true);
                return (Object)map[original];
            }
            Object copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
            map[original] = copy;
            CopyFields(original, copy, map, true);
            copy.m_name = original.m_name + "(Clone)";
            return copy;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var g = new GameObject(src.m_name) { m_active = src.m_active, layer = src.layer, tag = src.tag };
            Transform st = src.transform, t = g.transform;
            map[src] = g;
            map[st] = t;
            t.localPos = st.localPos; t.localRot = st.localRot; t.localScl = st.localScl;
            if ((object)parent != null) { t.parentT = parent; parent.children.Add(t); }
            foreach (Component c in src.comps)
            {
                if (c is Transform) continue;
                Type type = c.GetType();
                var n = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? (Component)Activator.CreateInstance(type, true) : (Component)RuntimeHelpers.GetUninitializedObject(type);
                map[c] = n;
                g.Attach(n);
            }
            foreach (Transform ch in st.children) CloneTree(ch.go, t, map);
            return g;
        }

        static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };
        static readonly object Keep = new object();

        internal static void CopyFields(object from, object to, Dictionary<object, object> map, bool all = false)
        {
            if (from is Behaviour b) ((Behaviour)to).m_enabled = b.m_enabled;
            // Unlike Unity, which copies only serialized fields, this copies every instance field
            // declared by the script's own classes, private and non-serialized ones included,
            // while delegate fields are left as the new instance has them.
            for (Type t = from.GetType(); t != null && t != typeof(object) && (all ? t != typeof(Object) : Array.IndexOf(engineBases, t) < 0); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = Copy(f.GetValue(from), map);
                    if (v != Keep) f.SetValue(to, v);
                }
        }

        static object Item(object v, Dictionary<object, object> map) { object r = Copy(v, map); return r == Keep ? v : r; }

        static object Copy(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string) return v;
            if (map.TryGetValue(v, out object n)) return n;
            if (v is Object) return v;
            Type t = v.GetType();
            if (t.IsValueType) return v;
            if (v is Delegate) return Keep;
            if (v is Array a)
            {
                Array b = (Array)a.Clone();
                map[v] = b;
                if (!t.GetElementType().IsPrimitive) for (int i = 0; i < a.Length; i++) b.SetValue(Item(a.GetValue(i), map), i);
                return b;
            }
            if (t.IsGenericType && (v is IList || v is IDictionary))
            {
                object r = Activator.CreateInstance(t);
                map[v] = r;
                if (v is IList l) foreach (object e in l) ((IList)r).Add(Item(e, map));
                else foreach (DictionaryEntry e in (IDictionary)v) ((IDictionary)r)[Item(e.Key, map)] = Item(e.Value, map);
                return r;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly)
            {
                object r = RuntimeHelpers.GetUninitializedObject(t);
                map[v] = r;
                CopyFields(v, r, map, true);
                return r;
            }
            return Keep;
        }
    }
}
