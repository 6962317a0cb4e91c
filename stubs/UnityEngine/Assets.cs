// Part of the plain stand-in for the Unity engine: assets from zip bundles and the Resources folder
// (.txt/.bytes -> TextAsset, .prefab -> JSON prefab, other files -> a named blank placeholder of their kind).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal byte[] data = new byte[0];

        public byte[] bytes => data;

        public string text
        {
            get
            {
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        internal Texture2D()
        {
        }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        internal Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            foreach (var c in source.colors) colors[c.Key] = c.Value;
        }

        public Texture mainTexture { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public void SetColor(string propertyName, Color color)
        {
            colors[propertyName] = color;
        }

        public Color GetColor(string propertyName)
        {
            Color c;
            return colors.TryGetValue(propertyName, out c) ? c : Color.white;
        }
    }

    public static class Caching
    {
        /// <summary>
        /// Deletes nothing and always returns true, while Unity removes the cached asset bundles.
        /// </summary>
        public static bool CleanCache() => true;
    }

    internal static class AssetFactory
    {
        static Type Natural(string ext)
        {
            switch (ext.ToLowerInvariant())
            {
                case ".prefab": return typeof(GameObject);
                case ".png": case ".jpg": case ".jpeg": case ".tga": case ".psd": case ".bmp": return typeof(Texture2D);
                case ".wav": case ".ogg": case ".mp3": case ".aif": case ".aiff": return typeof(AudioClip);
                case ".mat": return typeof(Material);
                case ".anim": return typeof(AnimationClip);
                default: return typeof(TextAsset);
            }
        }

        // The asset of a file as the type asked (null or Object: the file's own kind), made once per id and type;
        // a prefab asked as a component type gives that component of the prefab's root; null if the file cannot be one.
        public static Object Get(Dictionary<string, Object> cache, string id, string file, Func<byte[]> bytes, Type want, Func<string, Type, Object> assets)
        {
            Type kind = Natural(Path.GetExtension(file)), type = kind == typeof(GameObject) || want == null || want.IsAssignableFrom(kind) ? kind : want;
            bool part = want != null && typeof(Component).IsAssignableFrom(want);
            if (kind == typeof(GameObject) ? want != null && !part && !want.IsAssignableFrom(kind) : part || type == typeof(GameObject) || type.IsAbstract) return null;
            string key = id + "|" + type;
            if (!cache.TryGetValue(key, out Object o) || (!ReferenceEquals(o, null) && o == null))
            {
                cache[key] = null;
                string name = Path.GetFileNameWithoutExtension(file);
                if (type == typeof(GameObject)) o = PrefabLoader.Load(Encoding.UTF8.GetString(bytes()), name, assets);
                else if (type == typeof(TextAsset)) o = new TextAsset { name = name, data = bytes() };
                else if (type == typeof(AudioClip)) o = AudioClip.FromBytes(name, bytes());
                else
                {
                    // Any other kind becomes a blank object that carries only the file's name, so
                    // a texture has width and height 0 and a material has no colors. Unity holds
                    // the decoded asset instead.
                    o = (Object)Activator.CreateInstance(type, true);
                    o.name = name;
                }
                cache[key] = o;
            }
            return part && o is GameObject g ? g.GetComponent(want) : o;
        }
    }

    public sealed class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundleCreateRequest(AssetBundle bundle)
        {
            assetBundle = bundle;
            done = true;
        }

        public AssetBundle assetBundle { get; private set; }
    }

    public sealed class AssetBundle : Object
    {
        readonly List<KeyValuePair<string, byte[]>> entries = new List<KeyValuePair<string, byte[]>>();
        readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        internal static AssetBundle FromZip(byte[] data)
        {
            try
            {
                var bundle = new AssetBundle();
                using (var zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
                {
                    foreach (ZipArchiveEntry e in zip.Entries)
                    {
                        if (e.Name.Length == 0) continue;
                        using (var s = e.Open())
                        using (var m = new MemoryStream())
                        {
                            s.CopyTo(m);
                            bundle.entries.Add(new KeyValuePair<string, byte[]>(e.Name, m.ToArray()));
                        }
                    }
                }
                return bundle;
            }
            catch (InvalidDataException e)
            {
                Debug.LogError("AssetBundle: not a bundle archive: " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Reads the bytes at once as a zip archive, not in Unity's bundle format, and gives a
        /// request that is already done. For data that is not a zip archive, its assetBundle is
        /// null.
        /// </summary>
        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary) => new AssetBundleCreateRequest(FromZip(binary));

        public Object mainAsset => entries.Count == 0 ? null : Get(0, null);

        static string NameOf(string file) => Path.GetFileNameWithoutExtension(file);

        Object Get(int i, Type type) => AssetFactory.Get(loaded, i.ToString(), entries[i].Key, () => entries[i].Value, type, Load);

        public bool Contains(string name) => entries.Exists(e => string.Equals(NameOf(e.Key), name, StringComparison.OrdinalIgnoreCase));

        public Object Load(string name) => Load(name, null);

        public Object Load(string name, Type type)
        {
            for (int i = 0; i < entries.Count; i++)
            {
                if (!string.Equals(NameOf(entries[i].Key), name, StringComparison.OrdinalIgnoreCase)) continue;
                Object o = Get(i, type);
                if (o != null) return o;
            }
            return null;
        }

        public Object[] LoadAll() => LoadAll(null);

        public Object[] LoadAll(Type type)
        {
            var list = new List<Object>();
            for (int i = 0; i < entries.Count; i++)
            {
                Object o = Get(i, type);
                if (o != null) list.Add(o);
            }
            return list.ToArray();
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object o in loaded.Values) if (o != null) DestroyImmediate(o, true);
            }
            entries.Clear();
            loaded.Clear();
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        /// <summary>
        /// Resources are read as loose files on disk under this folder, unlike Unity, which reads
        /// them from the built game's data.
        /// </summary>
        static string Root => Environment.GetEnvironmentVariable("GAME_RESOURCES_PATH") ?? Path.Combine(Directory.GetCurrentDirectory(), "data", "Resources");

        public static Object Load(string path) => Load(path, null);

        public static Object Load(string path, Type systemTypeInstance)
        {
            string full = Path.Combine(Root, path), dir = Path.GetDirectoryName(full), name = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir))
            {
                if (!string.Equals(Path.GetFileNameWithoutExtension(file), name, StringComparison.OrdinalIgnoreCase)) continue;
                Object o = FromFile(file, systemTypeInstance);
                if (o != null) return o;
            }
            return null;
        }

        static Object FromFile(string file, Type type) => AssetFactory.Get(cache, file, file, () => File.ReadAllBytes(file), type, Load);

        public static Object[] LoadAll(string path) => LoadAll(path, null);

        // Every live object of the type, inactive ones too.
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            // Only GameObjects and components are listed here. Asking for a type such as Texture2D
            // or Material gives an empty array, while Unity also returns loaded assets of that
            // type.
            if (type == typeof(GameObject)) return Engine.objects.Where(g => !g.destroyed).ToArray<Object>();
            return Engine.comps.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray<Object>();
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            var list = new List<Object>();
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return list.ToArray();
            foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
            {
                Object o = FromFile(file, systemTypeInstance);
                if (o != null) list.Add(o);
            }
            return list.ToArray();
        }

        // An editor path ("Assets/…/Resources/x.prefab") read from the Resources folder.
        public static Object LoadAssetAtPath(string assetPath, Type type)
        {
            int at = assetPath.IndexOf("Resources/", StringComparison.Ordinal);
            string path = at < 0 ? assetPath : assetPath.Substring(at + 10);
            return Load(Path.ChangeExtension(path, null), type);
        }

        /// <summary>
        /// Unloads nothing and gives an operation that is already done, unlike Unity, which frees
        /// assets that are no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { done = true };
    }
}
