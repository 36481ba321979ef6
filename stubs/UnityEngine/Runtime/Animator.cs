// Stands in for the Unity engine: Animator, a state holder (parameters, the state last played and its time); no state machine runs, but a trigger named like a controller clip enters that state, whose clip events call the object's functions as its time passes them.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        static readonly Dictionary<int, string> knownNames = new Dictionary<int, string>();
        static readonly List<Animator> withEvents = new List<Animator>();
        static readonly uint[] crcTable = Enumerable.Range(0, 256).Select(n =>
        {
            uint c = (uint)n;
            for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
            return c;
        }).ToArray();

        // Parameters, state and speed are not saved with the component (readonly: Instantiate leaves them): a copy starts afresh.
        readonly List<AnimatorControllerParameter> parameterList = new List<AnimatorControllerParameter>();
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        readonly State state = new State();
        RuntimeAnimatorController controller;

        sealed class State { public int hash; public float time, clock = Time.time, speed = 1f, eventsDone; }

        // Unity's hash: the CRC-32 of the UTF-8 name.
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? "")) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            int hash = (int)~crc;
            lock (knownNames) knownNames[hash] = name ?? "";
            return hash;
        }

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return controller; }
            set { controller = value; Enter(0, 0f); }
        }

        public float speed
        {
            get { return state.speed; }
            set { state.time = CurrentTime(); state.clock = Time.time; state.speed = value; }
        }

        public AnimatorControllerParameter[] parameters { get { return parameterList.ToArray(); } }
        public int parameterCount { get { return parameterList.Count; } }

        public void SetBool(string name, bool value) { Set(name, AnimatorControllerParameterType.Bool, value); }
        public void SetInteger(string name, int value) { Set(name, AnimatorControllerParameterType.Int, value); }
        public void SetTrigger(string name)
        {
            Set(name, AnimatorControllerParameterType.Trigger, true);
            if (Clip(name) == null) return;
            Set(name, AnimatorControllerParameterType.Trigger, false);
            Enter(StringToHash(name), 0f);
        }
        public void ResetTrigger(string name) { Set(name, AnimatorControllerParameterType.Trigger, false); }
        public bool GetBool(string name) { return values.TryGetValue(name ?? "", out var v) && v is bool b && b; }

        void Set(string name, AnimatorControllerParameterType type, object value)
        {
            name = name ?? "";
            if (!values.ContainsKey(name)) parameterList.Add(new AnimatorControllerParameter { name = name, type = type });
            values[name] = value;
        }

        // With no normalizedTime the state starts from the beginning unless it is already the current one; hash 0 means the current state.
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { Play(StringToHash(stateName), layer, normalizedTime); }
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (stateNameHash == 0) stateNameHash = state.hash;
            if (stateNameHash != state.hash || !float.IsNegativeInfinity(normalizedTime)) Enter(stateNameHash, float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime);
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity, float normalizedTransitionTime = 0f)
        {
            Play(stateName, layer, normalizedTimeOffset);
        }

        void Enter(int hash, float normalizedTime)
        {
            state.hash = hash;
            state.time = normalizedTime * StateLength();
            state.clock = Time.time;
            state.eventsDone = state.time - 0.0001f;
            lock (withEvents) if (CurrentClip() != null && CurrentClip().events.Length > 0 && !withEvents.Contains(this)) withEvents.Add(this);
        }

        AnimationClip Clip(string name) { return controller != null ? controller.animationClips.FirstOrDefault(c => c != null && c.name == name) : null; }
        AnimationClip CurrentClip() { string name; lock (knownNames) knownNames.TryGetValue(state.hash, out name); return name != null ? Clip(name) : null; }

        // Runs once a frame after Update: each active animator calls the functions of the events its state's time has passed since the last frame.
        internal static void FireEvents()
        {
            Animator[] list;
            lock (withEvents) { withEvents.RemoveAll(a => a == null); list = withEvents.ToArray(); }
            foreach (var a in list)
            {
                if (!a.isActiveAndEnabled || a.CurrentClip() == null) continue;
                float from = a.state.eventsDone, to = a.CurrentTime();
                a.state.eventsDone = to;
                int hash = a.state.hash;
                foreach (var e in a.CurrentClip().events.Where(e => e.time > from && e.time <= to).ToArray())
                    if (a.state.hash == hash && a != null) Engine.SendMessage(a.gameObject, e.functionName, null);
            }
        }

        // Advances the current state by deltaTime at the animator's speed.
        public void Update(float deltaTime) { state.time += deltaTime * state.speed; }

        float CurrentTime() { return state.time + (Time.time - state.clock) * state.speed; }

        // The length of the clip named like the state, else a placeholder clip's second.
        float StateLength()
        {
            var clip = CurrentClip();
            return clip != null && clip.length > 0f ? clip.length : 1f;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            float length = StateLength();
            return new AnimatorStateInfo(state.hash, length, CurrentTime() / length, CurrentClip()?.tag);
        }
    }

    public struct AnimatorStateInfo
    {
        readonly int nameHash;
        readonly float stateLength, time;
        readonly string tag;

        internal AnimatorStateInfo(int nameHash, float length, float normalizedTime, string tag) { this.nameHash = nameHash; stateLength = length; time = normalizedTime; this.tag = tag; }

        public bool IsName(string name) { int h = Animator.StringToHash(name); return h == nameHash || (h != 0 && name.StartsWith("Base Layer.") && Animator.StringToHash(name.Substring(11)) == nameHash); }
        // A state's tag is its clip's in the controller file; with no state machine, a tagged one-shot state counts as left once its clip has played (the exit transition).
        public bool IsTag(string tag) { return string.IsNullOrEmpty(tag) ? string.IsNullOrEmpty(this.tag) : tag == this.tag && time < 1f; }
        public float length { get { return stateLength; } }
        public float normalizedTime { get { return time; } }
    }

    public class AnimatorControllerParameter
    {
        public string name { get; set; }
        public AnimatorControllerParameterType type { get; set; }
    }

    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }
}
