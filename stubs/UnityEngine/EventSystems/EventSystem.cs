// Stands in for the Unity engine: EventSystem, which event data belongs to and which keeps the selected object (no input is processed).
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }

        protected override void OnEnable() { current = this; }
    }
}
