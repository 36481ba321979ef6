// Stands in for the Unity engine: GUISkin, the styles the GUI would draw with.
namespace UnityEngine
{
    public class GUISkin : Object
    {
        GUIStyle labelStyle = new GUIStyle();

        public GUIStyle label { get { return labelStyle; } set { labelStyle = value ?? new GUIStyle(); } }
    }
}
