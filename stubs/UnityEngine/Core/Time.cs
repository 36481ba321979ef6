// Stands in for the Unity engine: Time, a fixed frame step scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The unscaled length of one frame of the stand-in's player loop.</summary>
        public const float FrameStep = 1f / 30f;

        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedUnscaledDeltaTime { get { return fixedDeltaTime; } }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
        /// <summary>
        /// This is the sum of the fixed frame steps, not the wall-clock time Unity reports. After
        /// 90 frames it reads 3 seconds, however long they really took.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static int frameCount { get; private set; }
        static float levelLoadTime;

        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = FrameStep;
            deltaTime = FrameStep * timeScale;
            unscaledTime += unscaledDeltaTime;
            time += deltaTime;
        }

        internal static void LevelLoaded() { levelLoadTime = time; }

        internal static void ResetClock()
        {
            timeScale = 1f; deltaTime = 0f; unscaledDeltaTime = 0f; time = 0f; unscaledTime = 0f; frameCount = 0; levelLoadTime = 0f;
        }
    }
}
