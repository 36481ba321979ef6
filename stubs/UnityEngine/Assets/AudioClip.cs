// Stands in for the Unity engine: AudioClip, a blank asset placeholder that lasts one second.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; internal set; } = 1f;
    }
}
