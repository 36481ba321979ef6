// Stands in for the Unity engine: AnimationClip, a blank asset placeholder that lasts one second, or as long as its controller file says, with its events and the tag of the state it plays in.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; internal set; } = 1f;
        public AnimationEvent[] events { get; set; } = new AnimationEvent[0];
        internal string tag { get; set; }
    }
}
