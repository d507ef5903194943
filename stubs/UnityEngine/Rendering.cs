// Stands in for the Unity engine's Renderer, MeshRenderer, SkinnedMeshRenderer, MeshFilter, Mesh, Material, Shader, Light and Gizmos (state only; nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material m_material;
        bool m_instanced;

        public Material sharedMaterial { get => m_material; set { m_material = value; m_instanced = false; } }
        // Reading material gives this renderer its own copy of the shared material, once.
        public Material material
        {
            get
            {
                if (!m_instanced && m_material != null) m_material = new Material(m_material) { name = m_material.name + " (Instance)" };
                m_instanced = true;
                return m_material;
            }
            set => sharedMaterial = value;
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    // No caller reads mesh back, so it is the shared mesh (the engine's per-filter copy is not made).
    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
    }

    public class Mesh : Object { }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        Shader() { }
        public static Shader Find(string name)
        {
            if (!shaders.TryGetValue(name, out var s)) shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    // Keeps the properties a shader would receive, by name.
    public class Material : Object
    {
        Dictionary<string, Color> m_colors = new Dictionary<string, Color> { ["_Color"] = Color.white };
        Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();
        Dictionary<string, float> m_floats = new Dictionary<string, float>();

        internal Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            name = source.name; shader = source.shader;
            m_colors = new Dictionary<string, Color>(source.m_colors);
            m_textures = new Dictionary<string, Texture>(source.m_textures);
            m_floats = new Dictionary<string, float>(source.m_floats);
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }

        public void SetColor(string propertyName, Color color) => m_colors[propertyName] = color;
        public Color GetColor(string propertyName) => m_colors.TryGetValue(propertyName, out var c) ? c : default;
        public void SetTexture(string propertyName, Texture texture) => m_textures[propertyName] = texture;
        public Texture GetTexture(string propertyName) => m_textures.TryGetValue(propertyName, out var t) ? t : null;
        public void SetFloat(string propertyName, float value) => m_floats[propertyName] = value;
        public float GetFloat(string propertyName) => m_floats.TryGetValue(propertyName, out var f) ? f : 0f;
    }

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        // Gizmos are drawn only in the editor's scene view, which a player build does not have.
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
