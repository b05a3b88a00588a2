/*
 * Depending on an integer mode, either builds a full-screen fading quad in front of the main
 * camera or starts loading scene 1 asynchronously, then finishes. Modes 0 and 2 create the quad
 * with CreateObject, attach an Appear_Disappear component set to appear or disappear over
 * fadingTime, and store the quad in storeFad. Any other mode does nothing.
 */
using UnityEngine;

using Object = UnityEngine.Object;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Monster_Level")]
    public class FadingAndLoadLevelAction : FsmStateAction
    {
        public FsmInt someShit;
        public FsmFloat fadingTime;
        public FsmGameObject storeFad;

        public override void OnEnter()
        {
            GameObject fadeObject;
            Appear_Disappear fader;
            switch (someShit.Value)
            {
                case 0:
                    // The quad matches the orthographic view: its height is twice orthographicSize
                    // and its width is that times aspect, so size 5 at aspect 0.5 gives 5 by 10.
                    // The "WhiteFade" resource must load as a Texture, because CreateObject reads
                    // its name.
                    fadeObject = CreateObject(Resources.Load("WhiteFade") as Texture, 
                        new Vector2(
                        Camera.main.orthographicSize * Camera.main.aspect * 2F, 
                        Camera.main.orthographicSize * 2F),
                        "Unlit/AlphaSelfIllumWithFade");
                    fader = fadeObject.AddComponent<Appear_Disappear>();
                    fader.appear = true;
                    fader.time = fadingTime.Value;
                    // Placed one world unit along +z from the camera, so a camera looking down +z
                    // sees it just in front of the view.
                    fadeObject.transform.position = Camera.main.transform.position + Vector3.forward;

                    storeFad.Value = fadeObject;
                    break;
                case 1:
                    // Mode 1 only starts the load; storeFad is left unchanged.
                    Application.LoadLevelAsync(1);
                    break;
                case 2:
                    fadeObject = CreateObject(Resources.Load("WhiteFade") as Texture,
                        new Vector2(
                        Camera.main.orthographicSize * Camera.main.aspect * 2F,
                        Camera.main.orthographicSize * 2F),
                        "Unlit/AlphaSelfIllumWithFade");
                    fader = fadeObject.AddComponent<Appear_Disappear>();
                    fader.appear = false;
                    fader.time = fadingTime.Value;
                    fadeObject.transform.position = Camera.main.transform.position + Vector3.forward;

                    storeFad.Value = fadeObject;
                    break;
                default:
                    break;
            }



            Finish();
        }

        /// <summary>
        /// Builds a quad centred on the new object's origin in its XY plane, covered by one texture
        /// and using a material with the given shader.
        /// </summary>
        private GameObject CreateObject(Texture tex, Vector2 meshSize, string shaderName = "Unlit/AlphaSelfIllumWithFade")
        {

            Vector2[] uvs = new Vector2[]{
            new Vector2(0,0),
            new Vector2(0,1),
            new Vector2(1,1),
            new Vector2(1,0)};
            // Vertex i pairs with uv i (bottom-left, top-left, top-right, bottom-right), so the
            // texture maps upright. The Vector2 values become Vector3 with z 0.
            Vector3[] verts = new Vector3[]{
            -meshSize / 2,
            new Vector2(-meshSize.x / 2,meshSize.y / 2),
            meshSize / 2,
            new Vector2(meshSize.x / 2,-meshSize.y / 2)};
            // The two triangles share the diagonal from vertex 0 to vertex 2. They wind clockwise
            // as seen from -z, so the front faces a camera looking along +z.
            int[] tris = new int[]{
            0,1,2,
            0,2,3};
            GameObject go = new GameObject();
            MeshFilter _meshFilter = go.AddComponent<MeshFilter>();
            Mesh _mesh = new Mesh();
            _mesh.name = tex.name + "_Mesh";
            _mesh.vertices = verts;
            _mesh.uv = uvs;
            _mesh.triangles = tris;
            _meshFilter.mesh = _mesh;
            Material _mat = new Material(Shader.Find(shaderName));
            _mat.name = tex.name + "_Mat";
            _mat.mainTexture = tex;
            MeshRenderer _meshRenderer = go.AddComponent<MeshRenderer>();
            _meshRenderer.material = _mat;
            return go;
        }
    }
}
