// Stands in for the Unity engine: GUILayout, the automatic-layout GUI, which draws nothing.
namespace UnityEngine
{
    public static class GUILayout
    {
        public static void Space(float pixels) { }
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption() { }
    }
}
