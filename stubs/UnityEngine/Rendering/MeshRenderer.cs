// Stands in for the Unity engine: MeshRenderer, which draws the mesh of the MeshFilter beside it.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
