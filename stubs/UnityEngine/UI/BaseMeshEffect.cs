// Stands in for the Unity engine: BaseMeshEffect, a component that edits a Graphic's vertices.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class BaseMeshEffect : UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }
}
