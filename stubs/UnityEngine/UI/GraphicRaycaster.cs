// Stands in for the Unity engine: GraphicRaycaster, which lets a canvas receive clicks (a marker here).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GraphicRaycaster : UIBehaviour
    {
    }
}
