// Stands in for the Unity engine: Selectable, the base of the UI controls that can be interacted with.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        bool canInteract = true;

        public bool interactable { get { return canInteract; } set { canInteract = value; } }
        public virtual bool IsInteractable() { return canInteract; }
        public virtual void Select() { if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject); }
    }
}
