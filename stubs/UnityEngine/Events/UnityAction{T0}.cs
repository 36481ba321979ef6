// Stands in for the Unity engine: UnityAction<T0>, a listener with one argument.
namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);
}
