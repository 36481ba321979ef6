// Stands in for the Unity engine: GUI, the immediate-mode GUI, which draws nothing (the player loop never calls OnGUI).
namespace UnityEngine
{
    public static class GUI
    {
        static GUISkin current;

        // Setting null goes back to the built-in skin.
        public static GUISkin skin
        {
            get { return current ?? (current = new GUISkin()); }
            set { current = value; }
        }

        public static void Label(Rect position, string text) { }
    }
}
