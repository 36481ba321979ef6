// Stands in for the Unity engine: Graphic, the base of the UI components that draw (colour and material kept, nothing drawn).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        static Material uiMaterial;
        Color graphicColor = Color.white;
        Material graphicMaterial;

        public virtual Color color { get { return graphicColor; } set { graphicColor = value; } }
        public virtual Material material
        {
            get { return graphicMaterial != null ? graphicMaterial : (uiMaterial ?? (uiMaterial = (Material)Resources.Placeholder(typeof(Material), "Default UI Material"))); }
            set { graphicMaterial = value; }
        }
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        // Nothing is drawn, so no graphic has a place in a canvas's draw order yet.
        public int depth { get { return -1; } }
    }
}
