// Stands in for the Unity engine: Collider, the base of the collider shapes (settings only; nothing collides).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }
}
