// Stands in for the Unity engine: UnityEvent<T0>, an event with one argument.
using System;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddCall(call); }
        public void RemoveListener(UnityAction<T0> call) { RemoveCall(call); }
        public void Invoke(T0 arg0) { foreach (var c in CallsToInvoke()) ((UnityAction<T0>)c)(arg0); }
    }
}
