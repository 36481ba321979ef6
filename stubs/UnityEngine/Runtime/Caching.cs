// Stands in for the Unity engine: Caching, which remembers the bundles WWW.LoadFromCacheOrDownload fetched during this run.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Caching
    {
        static readonly HashSet<string> cached = new HashSet<string>();

        public static bool IsVersionCached(string url, int version) { lock (cached) return cached.Contains(version + ":" + url); }

        internal static void Add(string url, int version) { lock (cached) cached.Add(version + ":" + url); }
    }
}
