// Stands in for the Unity engine: Collider, the base of the collider shapes (its settings; the trigger pass and Physics.Raycast read them).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }
}
