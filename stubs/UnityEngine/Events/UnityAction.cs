// Stands in for the Unity engine: UnityAction, a listener without arguments.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
