// Stands in for the Unity engine: MeshFilter, which holds the mesh a MeshRenderer draws.
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }

        // Reading mesh gives this filter its own copy of a mesh it does not own yet (a new mesh if it has none), as Unity does.
        public Mesh mesh
        {
            get
            {
                var m = sharedMesh;
                if (m != null && m.instanceOwner == this) return m;
                m = m != null ? m.Copy() : new Mesh();
                m.instanceOwner = this;
                sharedMesh = m;
                return m;
            }
            set { sharedMesh = value; }
        }
    }
}
