// Stands in for the Unity engine: ParticleSystem, a state holder (settings and whether it plays; no particles; a system that does not loop ends by the clock).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        float elapsed, clock;
        bool playing, paused;

        [System.Obsolete("Use the main module instead.")] public float duration { get; set; } = 5f;
        [System.Obsolete("Use the main module instead.")] public bool loop { get; set; } = true;
        [System.Obsolete("Use the emission module instead.")] public bool enableEmission { get; set; } = true;
        [System.Obsolete("Use the emission module instead.")] public float emissionRate { get; set; } = 10f;
        [System.Obsolete("Use the main module instead.")] public float startDelay { get; set; }
        [System.Obsolete("Use the main module instead.")] public float startLifetime { get; set; } = 5f;
        [System.Obsolete("Use the main module instead.")] public float startSpeed { get; set; } = 5f;
        [System.Obsolete("Use the main module instead.")] public float startSize { get; set; } = 1f;

        // Seconds since it started, delay included.
        float Elapsed { get { return playing && !paused ? elapsed + Time.time - clock : elapsed; } }

        // Playback position within the duration.
        public float time
        {
            get { Settle(); float t = Mathf.Max(0f, Elapsed - startDelay); return loop ? t % duration : Mathf.Min(t, duration); }
            set { elapsed = value + startDelay; clock = Time.time; }
        }

        // A system that does not loop plays until its duration has passed and its last particle has died.
        public bool isPlaying { get { Settle(); return playing && !paused; } }

        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            Settle();
            if (playing && !paused) return;
            clock = Time.time; playing = true; paused = false;
            if (withChildren) foreach (var child in GetComponentsInChildren<ParticleSystem>()) if (child != this) child.Play(false);
        }

        public void Stop() { Stop(true); }
        public void Stop(bool withChildren)
        {
            playing = false; paused = false; elapsed = 0f;
            if (withChildren) foreach (var child in GetComponentsInChildren<ParticleSystem>()) if (child != this) child.Stop(false);
        }

        public void Clear() { }

        // Fast-forwards by t seconds (from the start when restart is set), then pauses, as Unity does.
        public void Simulate(float t, bool withChildren = true, bool restart = true)
        {
            elapsed = (restart ? 0f : Elapsed) + t; playing = true; paused = true;
            if (withChildren) foreach (var child in GetComponentsInChildren<ParticleSystem>()) if (child != this) child.Simulate(t, false, restart);
        }

        void Settle()
        {
            if (playing && !paused && !loop && Elapsed >= startDelay + duration + startLifetime) Stop(false);
        }
    }
}
