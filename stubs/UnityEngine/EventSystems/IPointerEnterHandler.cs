// Stands in for the Unity engine: IPointerEnterHandler, the receiver of the pointer entering an object.
namespace UnityEngine.EventSystems
{
    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }
}
