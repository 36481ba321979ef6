// Stands in for the Unity engine: EventSystem, which event data belongs to (no input is processed).
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
    }
}
