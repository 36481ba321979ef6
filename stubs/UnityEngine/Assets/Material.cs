// Stands in for the Unity engine: Material (shader, render queue, and its properties and keywords as plain state).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Values set on the material are simply stored and read back. Nothing comes from the shader,
    /// which here gives neither default property values nor a render queue.
    /// </summary>
    public class Material : Object
    {
        Dictionary<string, object> props = new Dictionary<string, object>();
        HashSet<string> keywords = new HashSet<string>();
        int queue = -1;
        internal Renderer instanceOwner;

        Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader;
            queue = source.queue;
            props = new Dictionary<string, object>(source.props);
            keywords = new HashSet<string>(source.keywords);
            name = source.name;
        }

        public Shader shader { get; set; }
        /// <summary>
        /// An unset queue reads 2000, where Unity reads the shader's own queue, such as 3000 for a
        /// transparent shader.
        /// </summary>
        public int renderQueue { get { return queue >= 0 ? queue : 2000; } set { queue = value; } }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { var st = ST(); return new Vector2(st.z, st.w); } set { var st = ST(); SetVector("_MainTex_ST", new Vector4(st.x, st.y, value.x, value.y)); } }
        public Vector2 mainTextureScale { get { var st = ST(); return new Vector2(st.x, st.y); } set { var st = ST(); SetVector("_MainTex_ST", new Vector4(value.x, value.y, st.z, st.w)); } }
        Vector4 ST() { return HasProperty("_MainTex_ST") ? GetVector("_MainTex_ST") : new Vector4(1f, 1f, 0f, 0f); }

        // A property exists once a value has been given to it (the stand-in's shaders declare none).
        public bool HasProperty(string name) { return props.ContainsKey(name); }

        T Get<T>(string name) { return props.TryGetValue(name, out var v) && v is T t ? t : default(T); }
        public void SetFloat(string name, float value) { props[name] = value; }
        public float GetFloat(string name) { return Get<float>(name); }
        public void SetInt(string name, int value) { props[name] = (float)value; }
        public int GetInt(string name) { return (int)Get<float>(name); }
        public void SetColor(string name, Color value) { props[name] = value; }
        public Color GetColor(string name) { var v = GetVector(name); return new Color(v.x, v.y, v.z, v.w); }
        public void SetVector(string name, Vector4 value) { props[name] = value; }
        public Vector4 GetVector(string name)
        {
            if (props.TryGetValue(name, out var v) && v is Color c) return new Vector4(c.r, c.g, c.b, c.a);
            return Get<Vector4>(name);
        }
        public void SetTexture(string name, Texture value) { props[name] = value; }
        public Texture GetTexture(string name) { return Get<Texture>(name); }

        public void EnableKeyword(string keyword) { keywords.Add(keyword); }
        public void DisableKeyword(string keyword) { keywords.Remove(keyword); }
        public bool IsKeywordEnabled(string keyword) { return keywords.Contains(keyword); }
    }
}
