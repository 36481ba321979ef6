// Stands in for the Unity engine: RenderSettings, the scene's fog and skybox as plain state.
namespace UnityEngine
{
    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static float fogStartDistance { get; set; }
        public static Material skybox { get; set; }
    }
}
