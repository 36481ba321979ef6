// Stands in for the Unity engine: Renderer, the base of renderers (enabled, materials with per-renderer instances, sorting, shadows, lightmap).
using System;
using System.Linq;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Renderer : Component
    {
        bool isEnabled = true;
        Material[] mats = new Material[0]; // replaced, never changed in place: Instantiate copies share it

        public Renderer() { }

        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;
        [Obsolete] public bool castShadows { get { return shadowCastingMode != ShadowCastingMode.Off; } set { shadowCastingMode = value ? ShadowCastingMode.On : ShadowCastingMode.Off; } }
        public int lightmapIndex { get; set; } = -1;
        public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1f, 1f, 0f, 0f);

        public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = value == null ? new Material[0] : (Material[])value.Clone(); } }
        public Material sharedMaterial
        {
            get { return mats.Length > 0 ? mats[0] : null; }
            set { var m = mats.Length > 0 ? (Material[])mats.Clone() : new Material[1]; m[0] = value; mats = m; }
        }

        // Reading material(s) gives this renderer its own copies of materials it does not own yet, as Unity does.
        Material Own(Material m)
        {
            if (m == null || m.instanceOwner == this) return m;
            var copy = new Material(m) { name = m.name + " (Instance)" };
            copy.instanceOwner = this;
            return copy;
        }
        public Material material
        {
            get { if (mats.Length == 0) return null; var m = (Material[])mats.Clone(); m[0] = Own(m[0]); mats = m; return m[0]; }
            set { sharedMaterial = value; }
        }
        public Material[] materials
        {
            get { mats = mats.Select(Own).ToArray(); return (Material[])mats.Clone(); }
            set { sharedMaterials = value; }
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
}
