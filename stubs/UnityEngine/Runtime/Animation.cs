// Stands in for the Unity engine: Animation, the legacy player (named states that play, queue, stop at their end by the clock; no pose is applied).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animation : Behaviour, IEnumerable
    {
        // States are runtime only (readonly: Instantiate leaves them); a copy rebuilds them from its clips.
        readonly List<AnimationState> states = new List<AnimationState>();
        readonly List<AnimationState> queued = new List<AnimationState>();
        AnimationClip defaultClip;

        public AnimationClip clip
        {
            get { return defaultClip; }
            set { defaultClip = value; if (value != null) Find(value.name, true); }
        }

        public bool isPlaying { get { Settle(); return states.Any(s => s.enabled); } }

        // An unknown name gets a state with a placeholder clip named after it, so the game's state settings take.
        public AnimationState this[string name] { get { Settle(); return Find(name, true); } }

        public AnimationClip GetClip(string name) { var s = Find(name, false); return s != null ? s.clip : null; }

        // A queued copy of the clip counts too.
        public bool IsPlaying(string name) { Settle(); return states.Any(s => s.enabled && (s.name == name || s.name == name + " - Queued Clone")); }

        public bool Play() { return defaultClip != null && Play(defaultClip.name); }

        // Playing a state already playing does not rewind it; the others stop. Nothing plays on an inactive object.
        public bool Play(string animation)
        {
            if (!isActiveAndEnabled) return false;
            Settle();
            var state = Find(animation, true);
            queued.Clear();
            foreach (var s in states) if (s != state && s.enabled) s.Stop();
            if (!state.enabled) state.Start(Time.time);
            return true;
        }

        public void CrossFade(string animation, float fadeLength = 0.3f) { Play(animation); }

        // Starts once every playing state has stopped.
        public AnimationState PlayQueued(string animation)
        {
            Settle();
            var clipState = Find(animation, true);
            if (!isActiveAndEnabled) return null;
            var copy = new AnimationState(clipState.clip) { name = clipState.name + " - Queued Clone", speed = clipState.speed, wrapMode = clipState.wrapMode };
            states.Add(copy);
            if (states.Any(s => s.enabled)) queued.Add(copy);
            else copy.Start(Time.time);
            return copy;
        }

        public void Stop() { queued.Clear(); foreach (var s in states) s.Stop(); states.RemoveAll(IsClone); }

        public void Stop(string name)
        {
            Settle();
            foreach (var s in states.Where(s => s.name == name || s.name == name + " - Queued Clone")) s.Stop();
            queued.RemoveAll(s => s.name == name + " - Queued Clone");
            states.RemoveAll(s => IsClone(s) && !s.enabled && !queued.Contains(s));
        }

        public void Rewind() { foreach (var s in states) s.time = 0f; }

        public void Sample() { }

        public IEnumerator GetEnumerator() { Settle(); return states.ToArray().GetEnumerator(); }

        static bool IsClone(AnimationState s) { return s.name.EndsWith(" - Queued Clone"); }

        AnimationState Find(string name, bool create)
        {
            name = name ?? "";
            var state = states.FirstOrDefault(s => s.name == name);
            if (state == null && defaultClip != null && defaultClip.name == name) create = true;
            if (state != null || !create) return state;
            var c = defaultClip != null && defaultClip.name == name ? defaultClip : new AnimationClip { name = name };
            state = new AnimationState(c);
            states.Add(state);
            return state;
        }

        // Stops the states that have run to their end by now, in order, starting queued states as the others finish.
        void Settle()
        {
            if (defaultClip != null && !states.Any(s => s.clip == defaultClip)) Find(defaultClip.name, true);
            while (true)
            {
                var ending = states.Select(s => new { s, end = s.EndClock() }).Where(x => x.end.HasValue && x.end.Value <= Time.time).OrderBy(x => x.end.Value).FirstOrDefault();
                if (ending == null) return;
                ending.s.Stop();
                if (IsClone(ending.s)) states.Remove(ending.s);
                if (queued.Count > 0 && !states.Any(s => s.enabled)) { var next = queued[0]; queued.RemoveAt(0); next.Start(ending.end.Value); }
            }
        }
    }
}
