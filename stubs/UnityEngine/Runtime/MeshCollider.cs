// Stands in for the Unity engine: MeshCollider, the mesh it would collide with.
namespace UnityEngine
{
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
    }
}
