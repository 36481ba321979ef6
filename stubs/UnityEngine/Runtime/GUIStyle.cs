// Stands in for the Unity engine: GUIStyle, the look of a GUI element.
namespace UnityEngine
{
    public class GUIStyle
    {
        public int fontSize { get; set; }
    }
}
