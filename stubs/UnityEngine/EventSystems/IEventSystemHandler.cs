// Stands in for the Unity engine: IEventSystemHandler, the base of the UI event handler interfaces.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }
}
