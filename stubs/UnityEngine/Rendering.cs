// Stand-in for Unity's engine: renderers, meshes, materials, shaders and textures (state only, nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Draws the object; `material` is this renderer's own copy, made the first time it is read.</summary>
    public class Renderer : Component
    {
        Material materialField;
        bool ownsMaterial;

        public Material material
        {
            get
            {
                if (!ownsMaterial && materialField != null)
                {
                    materialField = new Material(materialField) { name = materialField.name + " (Instance)" };
                    ownsMaterial = true;
                }
                return materialField;
            }
            set
            {
                materialField = value;
                ownsMaterial = false;
            }
        }

        /// <summary>World bounds: the MeshFilter's mesh if there is one, else the local shape (a unit quad).</summary>
        public Bounds bounds
        {
            get
            {
                var mesh = GetComponent<MeshFilter>()?.sharedMesh;
                if (mesh != null && mesh.vertices.Length > 0)
                {
                    var b = new Bounds(transform.TransformPoint(mesh.vertices[0]), Vector3.zero);
                    foreach (var v in mesh.vertices) b.Encapsulate(transform.TransformPoint(v));
                    return b;
                }
                return Physics.WorldBounds(transform, new Bounds(Vector3.zero, new Vector3(1, 1, 0)));
            }
        }

        /// <summary>A copy shares the material but does not own it: its first `material` read makes its own.</summary>
        internal override void AfterClone() => ownsMaterial = false;
    }

    public class MeshRenderer : Renderer { }

    /// <summary>Holds the mesh a MeshRenderer draws.</summary>
    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
        public Mesh sharedMesh => mesh;
    }

    /// <summary>Vertices, uvs and triangles.</summary>
    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; }
        public int[] triangles { get; set; }

        public Bounds bounds
        {
            get
            {
                if (vertices.Length == 0) return default;
                var b = new Bounds(vertices[0], Vector3.zero);
                foreach (var v in vertices) b.Encapsulate(v);
                return b;
            }
        }
    }

    /// <summary>A shader by name.</summary>
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

        public static Shader Find(string name)
        {
            if (!found.TryGetValue(name, out var s)) found[name] = s = new Shader { name = name };
            return s;
        }
    }

    /// <summary>A shader plus named properties; `color` is "_Color", `mainTexture` is "_MainTex".</summary>
    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
            textures = new Dictionary<string, Texture>(source.textures);
        }

        public Shader shader { get; set; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }

        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : Color.white;
        public void SetFloat(string name, float value) => floats[name] = value;
        public void SetTexture(string name, Texture value) => textures[name] = value;
        public Texture GetTexture(string name) => textures.TryGetValue(name, out var t) ? t : null;
    }

    /// <summary>An image's size and name (no pixels are kept).</summary>
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }
}
