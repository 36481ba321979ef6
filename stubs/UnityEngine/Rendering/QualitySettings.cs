// Stands in for the Unity engine: QualitySettings (the current quality level, "High").
namespace UnityEngine
{
    public static class QualitySettings
    {
        static int level = 3;

        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { level = index; }
    }
}
