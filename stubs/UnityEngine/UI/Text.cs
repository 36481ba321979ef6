// Stands in for the Unity engine: Text, a UI label (its string kept, nothing drawn).
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        string label = "";

        public virtual string text { get { return label; } set { label = value ?? ""; } }
    }
}
