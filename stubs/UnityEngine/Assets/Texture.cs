// Stands in for the Unity engine: Texture, the base of textures (size).
namespace UnityEngine
{
    public class Texture : Object
    {
        protected Texture() { }

        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }
}
