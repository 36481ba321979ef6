// Stands in for the Unity engine: AnimationClip, a blank asset placeholder that lasts one second.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; internal set; } = 1f;
    }
}
