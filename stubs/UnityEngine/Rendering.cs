// Stand-in for Unity's engine: renderers, meshes, materials, shaders, textures and sprites (state only, nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Draws the object; `material` is this renderer's own copy, made the first time it is read.</summary>
    public class Renderer : Component
    {
        Material materialField;
        bool ownsMaterial;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";

        public Material sharedMaterial { get => materialField; set { materialField = value; ownsMaterial = false; } }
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
            set => sharedMaterial = value;
        }
        public Material[] materials { get => new[] { material }; set => material = value.Length > 0 ? value[0] : null; }
        public Material[] sharedMaterials { get => new[] { sharedMaterial }; set => sharedMaterial = value.Length > 0 ? value[0] : null; }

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
                return Physics.WorldBounds(transform, LocalBounds);
            }
        }

        internal virtual Bounds LocalBounds => new Bounds(Vector3.zero, new Vector3(1, 1, 0));

        /// <summary>A copy shares the material but does not own it: its first `material` read makes its own.</summary>
        internal override void AfterClone() => ownsMaterial = false;
    }

    public class MeshRenderer : Renderer { }

    /// <summary>Draws a sprite; its bounds are the sprite's.</summary>
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }

        internal override Bounds LocalBounds => sprite != null ? sprite.bounds : base.LocalBounds;
    }

    /// <summary>Holds the mesh a MeshRenderer draws.</summary>
    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
        public Mesh sharedMesh { get => mesh; set => mesh = value; }
    }

    /// <summary>Vertices, uvs and triangles.</summary>
    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public int[] triangles { get; set; } = new int[0];
        public int vertexCount => vertices.Length;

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

        public Material(Shader shader) { this.shader = shader; name = ""; }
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
        public float GetFloat(string name) => floats.TryGetValue(name, out var f) ? f : 0f;
        public void SetInt(string name, int value) => floats[name] = value;
        public int GetInt(string name) => (int)GetFloat(name);
        public void SetTexture(string name, Texture value) => textures[name] = value;
        public Texture GetTexture(string name) => textures.TryGetValue(name, out var t) ? t : null;
        public bool HasProperty(string name) => colors.ContainsKey(name) || floats.ContainsKey(name) || textures.ContainsKey(name);
    }

    /// <summary>An image's size and name (no pixels are kept).</summary>
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    /// <summary>A rectangle of a texture, `pixelsPerUnit` pixels to a world unit, around a normalized pivot.</summary>
    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        Vector2 pivotNormalized;
        public Vector2 pivot => new Vector2(pivotNormalized.x * rect.width, pivotNormalized.y * rect.height);
        public float pixelsPerUnit { get; private set; }

        public Bounds bounds
        {
            get
            {
                var size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0);
                return new Bounds(new Vector3((0.5f - pivotNormalized.x) * size.x, (0.5f - pivotNormalized.y) * size.y, 0), size);
            }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
            new Sprite { texture = texture, rect = rect, pivotNormalized = pivot, pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
    }
}
