// Stands in for the Unity engine: UnityEventBase, the base of every UnityEvent (listeners added at run time, and those a prefab sets, which Instantiate keeps).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        readonly List<Delegate> calls = new List<Delegate>();
        // Listeners set in a prefab: kept by Instantiate (aimed at the copies), untouched by RemoveAllListeners.
        readonly List<Delegate> persistent = new List<Delegate>();

        internal void AddCall(Delegate call) { calls.Add(call); }
        internal void AddPersistentCall(Delegate call) { persistent.Add(call); }
        internal UnityEventBase CopyPersistent(IDictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (var c in persistent)
                copy.persistent.Add(c.Target is Object o && map.TryGetValue(o, out var m) ? Delegate.CreateDelegate(c.GetType(), m, c.Method)
                    : c.Target is ArgCall a ? (UnityAction)a.CopyTo(map).Invoke : c);
            return copy;
        }

        /// <summary>A listener set in a prefab with the one argument the inspector gives it (a number, bool, string or object).</summary>
        internal sealed class ArgCall
        {
            internal Object target;
            internal System.Reflection.MethodInfo method;
            internal object arg;

            internal void Invoke() { method.Invoke(target, new[] { arg }); }

            internal ArgCall CopyTo(IDictionary<Object, Object> map)
            {
                Object Map(Object o) { return o != null && map.TryGetValue(o, out var m) ? m : o; }
                return new ArgCall { target = Map(target), method = method, arg = arg is Object o ? Map(o) : arg };
            }
        }
        internal void RemoveCall(Delegate call) { calls.RemoveAll(c => c != null && call != null && c.Target == call.Target && c.Method == call.Method); }

        // Listeners added or removed while the event runs take effect from the next Invoke; a listener on a destroyed object is skipped.
        internal IEnumerable<Delegate> CallsToInvoke()
        {
            foreach (var c in persistent.Concat(calls).ToArray())
            {
                var target = c?.Target is ArgCall a ? a.target : c?.Target as Object;
                if (!ReferenceEquals(target, null) && target == null) continue;
                yield return c;
            }
        }

        public void RemoveAllListeners() { calls.Clear(); }
    }
}
