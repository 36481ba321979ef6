// Stands in for the Unity engine: SkinnedMeshRenderer, a renderer of a skinned mesh.
namespace UnityEngine
{
    public class SkinnedMeshRenderer : Renderer
    {
    }
}
