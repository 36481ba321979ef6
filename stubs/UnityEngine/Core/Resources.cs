// Stands in for the Unity engine: Resources.Load from the Resources/ folder beside the program (text, .prefab files, blank art placeholders).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] TextExtensions = { ".txt", ".json", ".xml", ".bytes", ".csv", ".html", ".yaml" };
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static string rootFolder;

        /// <summary>The folder Resources.Load reads; by default Resources/ beside the program.</summary>
        public static string root
        {
            get { return rootFolder ?? (rootFolder = Path.Combine(AppContext.BaseDirectory, "Resources")); }
            set { rootFolder = value; cache.Clear(); }
        }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            if (string.IsNullOrEmpty(path)) return null;
            path = path.Replace('\\', '/').TrimStart('/');
            string key = type.FullName + ":" + path;
            if (cache.TryGetValue(key, out var hit) && hit != null) return hit;
            Object result = LoadUncached(path, type);
            if (result != null) cache[key] = result;
            return result;
        }

        static Object LoadUncached(string path, Type type)
        {
            string file = Path.Combine(root, path);
            bool wantsObject = type == typeof(Object);
            if ((wantsObject || typeof(GameObject) == type || typeof(Component).IsAssignableFrom(type)) && File.Exists(file + ".prefab"))
            {
                GameObject prefab = PrefabLoader.LoadAsset(path, file + ".prefab");
                if (type == typeof(GameObject) || wantsObject) return prefab;
                return prefab.GetComponent(type);
            }
            if (type == typeof(RuntimeAnimatorController) && File.Exists(file + ".controller"))
                return RuntimeAnimatorController.Parse(Path.GetFileName(path), File.ReadAllText(file + ".controller"));
            // A legacy Animation's clip: the first clip its controller file lists.
            if (type == typeof(AnimationClip) && File.Exists(file + ".controller"))
                return RuntimeAnimatorController.Parse(Path.GetFileName(path), File.ReadAllText(file + ".controller")).animationClips[0];
            if (wantsObject || type == typeof(TextAsset))
            {
                string text = TextExtensions.Select(e => file + e).FirstOrDefault(File.Exists);
                if (text != null) return new TextAsset(File.ReadAllBytes(text)) { name = Path.GetFileName(path) };
                if (type == typeof(TextAsset)) return null;
            }
            if (wantsObject || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
            // Unity's Resources.Load gives null when nothing is stored at the path. Here a missing
            // asset of another concrete type, such as a sprite or sound, gives a blank placeholder
            // named after the last part of the path.
            return Placeholder(type, Path.GetFileName(path));
        }

        /// <summary>A blank placeholder for art, sound and other assets that are not shipped.</summary>
        internal static Object Placeholder(Type type, string name)
        {
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(root, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).Select(f => Path.GetFileNameWithoutExtension(f)).Distinct()
                .Select(n => Load<T>(path.TrimEnd('/') + "/" + n)).Where(o => o != null).ToArray();
        }

        /// <summary>
        /// Both report or do the work at once but free nothing, unlike Unity, which releases the
        /// assets.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
        public static void UnloadAsset(Object asset) { }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this(new byte[0]) { }
        public TextAsset(string text) : this(System.Text.Encoding.UTF8.GetBytes(text)) { }
        internal TextAsset(byte[] data) { this.data = data; }
        public byte[] bytes { get { return data; } }
        public string text
        {
            get
            {
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return System.Text.Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }
        public override string ToString() { return text; }
    }
}
