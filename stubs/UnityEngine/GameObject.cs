// Part of the plain stand-in for the Unity engine: GameObject (components, active state, lookup).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal bool m_active = true, isAsset;
        internal readonly List<Component> comps = new List<Component>();
        readonly Transform t;
        int m_layer;
        string m_tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components) : this(name) { foreach (Type c in components) AddComponent(c); }
        public GameObject(string name)
        {
            m_name = name;
            isAsset = Engine.CreatingAssets;
            t = new Transform();
            Attach(t);
            if (!isAsset) Engine.objects.Add(this);
        }

        public Transform transform => t;
        public GameObject gameObject => this;
        /// <summary>
        /// Any int is stored here, while Unity refuses layers outside 0 to 31 and logs an error.
        /// </summary>
        public int layer { get => m_layer; set => m_layer = value; }
        /// <summary>
        /// Any string is accepted as a tag here, and the tag lookups below just find nothing for an
        /// unknown tag. Unity instead throws when a tag that is not defined in the project is
        /// assigned or searched for, and CompareTag logs an error for one.
        /// </summary>
        public string tag { get => m_tag; set => m_tag = value; }
        public bool CompareTag(string tag) => m_tag == tag;
        public bool activeSelf => m_active;
        public bool activeInHierarchy => m_active && ((object)t.parentT == null || t.parentT.go.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (m_active == value || destroyed) return;
            bool was = activeInHierarchy;
            m_active = value;
            if (!isAsset && was != activeInHierarchy) Engine.Propagate(this, !was);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            comps.Add(c);
            if (!isAsset) Engine.comps.Add(c);
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            // No type is refused here, so a second Transform or a component that allows only one
            // copy is still added; Unity logs an error and returns null instead.
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (!isAsset && activeInHierarchy) Engine.Activate(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => comps.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public Component GetComponent(string type) => comps.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);
        public T[] GetComponents<T>() => comps.Where(c => !c.destroyed).OfType<T>().ToArray();
        public Component[] GetComponents(Type type) => comps.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();
        public Component GetComponentInChildren(Type type) => Collect(type, false).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Collect(typeof(T), includeInactive).Cast<T>().ToArray();
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => Collect(type, includeInactive).ToArray();
        public T GetComponentInParent<T>()
        {
            for (Transform p = t; (object)p != null; p = p.parentT)
                if (p.go.activeInHierarchy && p.go.GetComponent(typeof(T)) is Component c) return (T)(object)c;
            return default;
        }
        IEnumerable<Component> Collect(Type type, bool inactive)
        {
            if (!inactive && !activeInHierarchy) yield break;
            foreach (Component c in comps.ToArray()) if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            foreach (Transform ch in t.children.ToArray())
                if (inactive || ch.go.m_active) foreach (Component c in ch.go.Collect(type, inactive)) yield return c;
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool got = false;
            foreach (Component c in comps.ToArray())
                if (!c.destroyed && c is MonoBehaviour) got |= Engine.Call(c, methodName, value, true);
            if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string methodName, object parameter) => BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool got = false;
            foreach (Component c in Collect(typeof(MonoBehaviour), false).ToArray()) if (!c.destroyed) got |= Engine.Call(c, methodName, parameter, true);
            if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            bool abs = name.StartsWith("/");
            string[] parts = name.Trim('/').Split(new[] { '/' }, 2);
            foreach (GameObject g in Engine.objects)
            {
                if (g.destroyed || g.m_name != parts[0] || (abs && (object)g.t.parentT != null)) continue;
                GameObject r = parts.Length == 1 ? g : g.t.Find(parts[1])?.go;
                if ((object)r != null && r.activeInHierarchy) return r;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => !g.destroyed && g.m_tag == tag && g.activeInHierarchy).ToArray();
    }
}
