// Stands in for the Unity engine: Rigidbody, its settings (nothing is simulated).
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
    }
}
