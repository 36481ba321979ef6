// Stands in for the Unity engine: Handheld (vibration does nothing).
namespace UnityEngine
{
    public static class Handheld
    {
        public static void Vibrate() { }
    }
}
