// Stands in for the Unity engine: AnimationState, one clip of a legacy Animation with its own time, speed and wrap mode.
namespace UnityEngine
{
    public class AnimationState
    {
        float baseTime, clock, rate = 1f;
        bool playing;

        internal AnimationState(AnimationClip clip) { this.clip = clip; name = clip.name; }

        public AnimationClip clip { get; }
        public string name { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip != null && clip.length > 0f ? clip.length : 1f; } }

        public bool enabled
        {
            get { return playing; }
            set { if (value == playing) return; baseTime = time; clock = Time.time; playing = value; }
        }

        public float speed
        {
            get { return rate; }
            set { baseTime = time; clock = Time.time; rate = value; }
        }

        public float time
        {
            get { return playing ? baseTime + (Time.time - clock) * rate : baseTime; }
            set { baseTime = value; clock = Time.time; }
        }

        public float normalizedTime
        {
            get { return time / length; }
            set { time = value * length; }
        }

        // Once (and Clamp, Default) stops and rewinds at the end; Loop, PingPong and ClampForever play on.
        internal bool StopsAtEnd { get { return wrapMode == WrapMode.Once || wrapMode == WrapMode.Default; } }

        // The clock time at which a playing state that stops at its end reaches it, or null.
        internal float? EndClock()
        {
            if (!playing || !StopsAtEnd || rate == 0f) return null;
            return clock + ((rate > 0f ? length : 0f) - baseTime) / rate;
        }

        internal void Start(float at) { baseTime = time; clock = at; playing = true; }
        internal void Stop() { playing = false; baseTime = 0f; clock = Time.time; }
    }
}
