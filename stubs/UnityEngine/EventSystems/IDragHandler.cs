// Stands in for the Unity engine: IDragHandler, the receiver of each step of a drag.
namespace UnityEngine.EventSystems
{
    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}
