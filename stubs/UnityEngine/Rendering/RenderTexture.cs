// Stands in for the Unity engine: RenderTexture, a texture a camera renders into (size and depth bits).
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
        RenderTexture() { }
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }

        public int depth { get; set; }
    }
}
