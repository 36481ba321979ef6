// Stands in for the Unity engine: AudioSource, a state holder (clip, settings, whether it plays; a clip that does not loop ends by the real-time clock).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        AudioClip source;
        float offset, clock, rate = 1f;
        bool playing, paused;

        public AudioClip clip
        {
            get { return source; }
            set { if (value != source) Stop(); source = value; }
        }

        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public AudioRolloffMode rolloffMode { get; set; }
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public float dopplerLevel { get; set; } = 1f;

        public float pitch
        {
            get { return rate; }
            set { offset = time; clock = Now; rate = value; }
        }

        static float Now { get { return Time.realtimeSinceStartup; } }
        float Length { get { return source != null ? source.length : 0f; } }

        public float time
        {
            get
            {
                Settle();
                if (!playing || paused) return offset;
                float t = offset + (Now - clock) * rate;
                return loop && Length > 0f ? t % Length : Mathf.Min(t, Length);
            }
            set { Settle(); offset = Mathf.Clamp(value, 0f, Length); clock = Now; }
        }

        public bool isPlaying { get { Settle(); return playing && !paused; } }

        // Unity calls a source virtual when no voice plays it; here that is when it neither plays nor is paused.
        public bool isVirtual { get { Settle(); return !playing; } }

        // Play restarts a playing source, resumes a paused one and keeps a time set while stopped.
        public void Play()
        {
            Settle();
            if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
            if (source == null) return;
            if (playing && !paused) offset = 0f;
            playing = true; paused = false; clock = Now;
        }

        public void Pause()
        {
            if (!isPlaying) return;
            offset = time; paused = true;
        }

        public void Stop() { playing = false; paused = false; offset = 0f; }

        // A disabled source stops; a clip that does not loop stops at its end.
        void Settle()
        {
            if (!playing) return;
            if (!isActiveAndEnabled) { Stop(); return; }
            if (!paused && !loop && rate > 0f && offset + (Now - clock) * rate >= Length) Stop();
        }
    }

    public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }
}
