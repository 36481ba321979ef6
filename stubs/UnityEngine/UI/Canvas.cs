// Stands in for the Unity engine: Canvas, a UI root whose sorting order is kept (nothing drawn).
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }
    }
}
