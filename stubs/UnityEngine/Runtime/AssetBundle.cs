// Stands in for the Unity engine: AssetBundle, which holds the bytes it was loaded from and hands out blank placeholders named after what is asked for.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        readonly byte[] data;
        readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        AssetBundle(byte[] data) { this.data = data; }

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            if (binary == null || binary.Length == 0) { Debug.LogError("Failed to read data for the AssetBundle."); return null; }
            return new AssetBundle(binary);
        }

        // The same name and type give the same asset each time; a GameObject or component comes on a blank asset object that runs no scripts.
        public T LoadAsset<T>(string name) where T : Object
        {
            if (destroyed) return null;
            string key = typeof(T).FullName + ":" + name;
            if (loaded.TryGetValue(key, out var hit)) return (T)hit;
            Object asset;
            if (typeof(T) == typeof(GameObject) || typeof(Component).IsAssignableFrom(typeof(T)) || typeof(T) == typeof(Object))
            {
                if (typeof(T).IsAbstract && typeof(T) != typeof(Component)) return null;
                Engine.buildingAssets++;
                try
                {
                    var go = new GameObject(name);
                    asset = typeof(Component).IsAssignableFrom(typeof(T)) ? go.GetComponent(typeof(T)) ?? go.AddComponent(typeof(T)) : go;
                }
                finally { Engine.buildingAssets--; }
            }
            else if (typeof(T).IsAbstract) return null;
            else asset = Resources.Placeholder(typeof(T), name);
            loaded[key] = asset;
            return (T)asset;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (var o in loaded.Values) DestroyImmediate(o);
            loaded.Clear();
            destroyed = true;
        }
    }
}
