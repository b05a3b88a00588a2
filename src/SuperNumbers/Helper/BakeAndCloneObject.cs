using UnityEngine;

namespace SuperNumbers.Helper
{
    public class BakeAndCloneObject
    {
        const string bakedNamePart = "_RendererImage";
        const string shaderName = "Unlit/Transparent";

        static BakeAndCloneObject _instance;

        public static BakeAndCloneObject Instance
        {
            get { return _instance ?? (_instance = new BakeAndCloneObject()); }
        }

        /// <summary>
        /// Bakes the character into one flat image: a new object "&lt;name&gt;_RendererImage" at the
        /// character's bounds, a quad of their size whose material's mainTexture is the image (one
        /// pixel per world unit; this host draws nothing, so the pixels stay blank).
        /// </summary>
        public GameObject BakeCharacter(GameObject character)
        {
            Bounds bounds = GetBoundsSize.Instance.GetBoundsAll(character.transform);
            Vector3 half = bounds.extents;
            var image = new Texture2D(Mathf.Max(1, Mathf.CeilToInt(bounds.size.x)), Mathf.Max(1, Mathf.CeilToInt(bounds.size.y)));

            var baked = new GameObject(character.name + bakedNamePart);
            baked.transform.position = bounds.center;
            baked.AddComponent<MeshFilter>().mesh = new Mesh
            {
                vertices = new[] { new Vector3(-half.x, -half.y, 0), new Vector3(half.x, -half.y, 0), new Vector3(-half.x, half.y, 0), new Vector3(half.x, half.y, 0) },
                uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) },
                triangles = new[] { 0, 2, 1, 2, 3, 1 },
            };
            baked.AddComponent<MeshRenderer>().material = new Material(Shader.Find(shaderName)) { mainTexture = image };
            return baked;
        }
    }
}
