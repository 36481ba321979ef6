// Stands in for the Unity engine: AnimationEvent, a call to a function of the animated object at a time of its clip.
namespace UnityEngine
{
    public class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; }
    }
}
