// Stand-in for the Unity engine: Shader and Material (property values kept and read back; nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        Shader()
        {
        }

        /// <summary>The shader of that name (every name is known here); the same object each time.</summary>
        public static Shader Find(string name)
        {
            Shader shader;
            if (!s_Shaders.TryGetValue(name, out shader) || shader == null)
            {
                shader = new Shader();
                shader.name = name;
                s_Shaders[name] = shader;
            }
            return shader;
        }
    }

    public class Material : Object
    {
        // Colours and vectors share one store, as in the engine.
        readonly Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();
        readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();

        public Material(Shader shader)
        {
            name = "";
            m_Vectors["_Color"] = Color.white;
        }

        /// <summary>A copy of the material with all its property values.</summary>
        public Material(Material source)
        {
            name = source.name;
            m_Vectors = new Dictionary<string, Vector4>(source.m_Vectors);
            m_Textures = new Dictionary<string, Texture>(source.m_Textures);
            m_Offsets = new Dictionary<string, Vector2>(source.m_Offsets);
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public void SetColor(string propertyName, Color value) { m_Vectors[propertyName] = value; }

        public Color GetColor(string propertyName)
        {
            Vector4 v;
            return m_Vectors.TryGetValue(propertyName, out v) ? (Color)v : new Color(0f, 0f, 0f, 0f);
        }

        public void SetVector(string propertyName, Vector4 value) { m_Vectors[propertyName] = value; }

        public Vector4 GetVector(string propertyName)
        {
            Vector4 v;
            return m_Vectors.TryGetValue(propertyName, out v) ? v : Vector4.zero;
        }

        /// <summary>Nothing reads a float back here, so none is kept.</summary>
        public void SetFloat(string propertyName, float value) { }

        public void SetTexture(string propertyName, Texture value) { m_Textures[propertyName] = value; }

        public Texture GetTexture(string propertyName)
        {
            Texture t;
            return m_Textures.TryGetValue(propertyName, out t) ? t : null;
        }

        public void SetTextureOffset(string propertyName, Vector2 offset) { m_Offsets[propertyName] = offset; }

        public Vector2 GetTextureOffset(string propertyName)
        {
            Vector2 v;
            return m_Offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero;
        }
    }
}
