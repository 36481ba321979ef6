// Stands in for the Unity engine: TrailRenderer, a renderer of a trail behind a moving object (its length in seconds).
namespace UnityEngine
{
    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
    }
}
