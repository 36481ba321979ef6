// Stands in for the Unity engine: RuntimeAnimatorController, a blank asset placeholder (no states, no clips).
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; internal set; } = new AnimationClip[0];
    }
}
