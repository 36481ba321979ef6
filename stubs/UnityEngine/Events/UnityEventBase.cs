// Stands in for the Unity engine: UnityEventBase, the base of every UnityEvent (listeners kept in memory).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        readonly List<Delegate> calls = new List<Delegate>();

        internal void AddCall(Delegate call) { calls.Add(call); }
        internal void RemoveCall(Delegate call) { calls.RemoveAll(c => c != null && call != null && c.Target == call.Target && c.Method == call.Method); }

        // Listeners added or removed while the event runs take effect from the next Invoke; a listener on a destroyed object is skipped.
        internal IEnumerable<Delegate> CallsToInvoke()
        {
            foreach (var c in calls.ToArray())
            {
                var target = c?.Target as Object;
                if (!ReferenceEquals(target, null) && target == null) continue;
                yield return c;
            }
        }

        public void RemoveAllListeners() { calls.Clear(); }
    }
}
