// Stands in for the Unity engine: SpriteRenderer, a renderer of one sprite.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }
}
