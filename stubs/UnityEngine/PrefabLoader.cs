// Part of the plain stand-in for the Unity engine: builds prefab templates from JSON (format in DESIGN.md "Prefabs").
// A node: {"name","active","layer" (number or name),"tag","position"/"localPosition","rotation" (euler),"scale",
// "components":[{"type":"UILabel","field":value,…}],"children":[…]}. Values: numbers, strings, bools, enums by name,
// Vector2/3/4/Color/Rect as arrays or objects, {"ref":"child/path"[,"type":"UILabel"]} (path from the prefab root,
// "" = root), {"asset":"name"} or a plain string for assets, arrays/lists of these, objects for plain classes.
// Animation: "clips":[{"name":"UI_Open","length":0.5[,"wrapMode":"Loop"]}].
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class PrefabLoader
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        public static GameObject Load(string json, string name, Func<string, Type, Object> assets)
        {
            using (JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
            {
                var fill = new List<KeyValuePair<Component, JsonElement>>();
                bool was = Engine.CreatingAssets;
                Engine.CreatingAssets = true;
                GameObject root;
                try
                {
                    root = Node(doc.RootElement, null, fill);
                }
                finally
                {
                    Engine.CreatingAssets = was;
                }
                root.name = name;
                var ctx = new Context { root = root.transform, assets = assets };
                foreach (var f in fill) Fields(f.Key, f.Value, ctx);
                return root;
            }
        }

        class Context
        {
            public Transform root;
            public Func<string, Type, Object> assets;
        }

        static GameObject Node(JsonElement e, Transform parent, List<KeyValuePair<Component, JsonElement>> fill)
        {
            JsonElement v;
            var go = new GameObject(e.TryGetProperty("name", out v) ? v.GetString() : "GameObject");
            if (parent != null) go.transform.parent = parent;
            Transform t = go.transform;
            if (e.TryGetProperty("layer", out v)) go.layer = v.ValueKind == JsonValueKind.String ? LayerMask.NameToLayer(v.GetString()) : v.GetInt32();
            if (e.TryGetProperty("tag", out v)) go.tag = v.GetString();
            if (e.TryGetProperty("position", out v) || e.TryGetProperty("localPosition", out v)) t.localPosition = (Vector3)Value(v, typeof(Vector3), null);
            if (e.TryGetProperty("rotation", out v) || e.TryGetProperty("localEulerAngles", out v))
            {
                var r = (Vector3)Value(v, typeof(Vector3), null);
                t.localRotation = Quaternion.Euler(r.x, r.y, r.z);
            }
            if (e.TryGetProperty("scale", out v) || e.TryGetProperty("localScale", out v)) t.localScale = (Vector3)Value(v, typeof(Vector3), null);
            if (e.TryGetProperty("components", out v))
            {
                foreach (JsonElement c in v.EnumerateArray())
                {
                    string typeName = c.GetProperty("type").GetString();
                    Type type = Find(typeName);
                    // An unknown component type stops the whole load here, while Unity still loads
                    // the object and shows a missing-script entry in its place.
                    if (type == null) throw new FormatException("prefab: unknown component type " + typeName);
                    Component comp = type == typeof(Transform) ? t : go.AddComponent(type);
                    fill.Add(new KeyValuePair<Component, JsonElement>(comp, c));
                }
            }
            if (e.TryGetProperty("children", out v))
            {
                foreach (JsonElement c in v.EnumerateArray()) Node(c, t, fill);
            }
            if (e.TryGetProperty("active", out v) && !v.GetBoolean()) go.SetActive(false);
            return go;
        }

        internal static Type Find(string name)
        {
            Type t;
            if (types.TryGetValue(name, out t)) return t;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
                if (t != null) break;
            }
            if (t == null)
            {
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] list;
                    try { list = a.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { list = e.Types; }
                    t = Array.Find(list, x => x != null && x.Name == name && typeof(Object).IsAssignableFrom(x));
                    if (t != null) break;
                }
            }
            if (t != null) types[name] = t;
            return t;
        }

        static void Fields(Component comp, JsonElement e, Context ctx)
        {
            foreach (JsonProperty p in e.EnumerateObject())
            {
                if (p.Name == "type") continue;
                if (p.Name == "clips" && comp is Animation)
                {
                    foreach (JsonElement c in p.Value.EnumerateArray())
                    {
                        var clip = new AnimationClip { name = c.GetProperty("name").GetString() };
                        JsonElement v;
                        if (c.TryGetProperty("length", out v)) clip.length = v.GetSingle();
                        if (c.TryGetProperty("wrapMode", out v)) clip.wrapMode = (WrapMode)Value(v, typeof(WrapMode), ctx);
                        ((Animation)comp).AddClip(clip, clip.name);
                    }
                    continue;
                }
                Set(comp, p.Name, p.Value, ctx);
            }
        }

        static void Set(object target, string member, JsonElement v, Context ctx)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(member, All | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    f.SetValue(target, Value(v, f.FieldType, ctx));
                    return;
                }
                PropertyInfo p = t.GetProperty(member, All | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite)
                {
                    p.SetValue(target, Value(v, p.PropertyType, ctx));
                    return;
                }
            }
            // An unknown member name stops the load with FormatException, while Unity quietly
            // skips serialized values that have no matching field.
            throw new FormatException("prefab: " + target.GetType().Name + " has no member " + member);
        }

        static float F(JsonElement v, int i, string key, float def)
        {
            JsonElement x;
            if (v.ValueKind == JsonValueKind.Array) return i < v.GetArrayLength() ? v[i].GetSingle() : def;
            return v.TryGetProperty(key, out x) ? x.GetSingle() : def;
        }

        static object Value(JsonElement v, Type type, Context ctx)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (type == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (type == typeof(bool)) return v.GetBoolean();
            if (type.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString(), true) : Enum.ToObject(type, v.GetInt64());
            if (type.IsPrimitive || type == typeof(decimal)) return Convert.ChangeType(v.GetDouble(), type);
            if (type == typeof(Vector2)) return new Vector2(F(v, 0, "x", 0), F(v, 1, "y", 0));
            if (type == typeof(Vector3)) return new Vector3(F(v, 0, "x", 0), F(v, 1, "y", 0), F(v, 2, "z", 0));
            if (type == typeof(Vector4)) return new Vector4(F(v, 0, "x", 0), F(v, 1, "y", 0), F(v, 2, "z", 0), F(v, 3, "w", 0));
            if (type == typeof(Quaternion)) return new Quaternion(F(v, 0, "x", 0), F(v, 1, "y", 0), F(v, 2, "z", 0), F(v, 3, "w", 1));
            if (type == typeof(Color)) return new Color(F(v, 0, "r", 0), F(v, 1, "g", 0), F(v, 2, "b", 0), F(v, 3, "a", 1));
            if (type == typeof(Rect)) return new Rect(F(v, 0, "x", 0), F(v, 1, "y", 0), F(v, 2, "width", 0), F(v, 3, "height", 0));
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type item = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(item));
                foreach (JsonElement x in v.EnumerateArray()) list.Add(Value(x, item, ctx));
                if (!type.IsArray) return list;
                Array a = Array.CreateInstance(item, list.Count);
                list.CopyTo(a, 0);
                return a;
            }
            if (typeof(Object).IsAssignableFrom(type)) return Reference(v, type, ctx);
            object o = Activator.CreateInstance(type, true);
            foreach (JsonProperty p in v.EnumerateObject()) Set(o, p.Name, p.Value, ctx);
            return o;
        }

        static Object Reference(JsonElement v, Type type, Context ctx)
        {
            JsonElement x;
            if (v.ValueKind == JsonValueKind.Object && v.TryGetProperty("ref", out x))
            {
                string path = x.GetString();
                Transform t = path.Length == 0 || path == "." ? ctx.root : ctx.root.Find(path);
                if (t == null) throw new FormatException("prefab: no object at " + path);
                if (v.TryGetProperty("type", out x)) return t.GetComponent(Find(x.GetString()));
                if (type == typeof(GameObject)) return t.gameObject;
                return typeof(Component).IsAssignableFrom(type) ? t.GetComponent(type) : null;
            }
            string name = v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetProperty("asset").GetString();
            Object o = ctx.assets == null ? null : ctx.assets(name, type);
            // If the asset lookup finds nothing, a new empty object with the asset's name takes
            // its place for any type that can be built this way, while Unity leaves a missing
            // reference that compares equal to null.
            if (o == null && !typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject) && !type.IsAbstract)
            {
                o = (Object)Activator.CreateInstance(type, true);
                o.name = name;
            }
            return o;
        }
    }
}
