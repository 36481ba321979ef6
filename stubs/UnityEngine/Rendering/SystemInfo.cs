// Stands in for the Unity engine: SystemInfo, a mid-range phone's plain values.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static int systemMemorySize { get { return 2048; } }
        public static int graphicsMemorySize { get { return 1024; } }
        public static bool supportsImageEffects { get { return true; } }
    }
}
