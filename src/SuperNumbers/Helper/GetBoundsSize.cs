using UnityEngine;

namespace SuperNumbers.Helper
{
    public class GetBoundsSize
    {
        static GetBoundsSize _instance;

        public static GetBoundsSize Instance
        {
            get { return _instance ?? (_instance = new GetBoundsSize()); }
        }

        /// <summary>
        /// Bounds enclosing the renderers of root and all its descendants; with none, an empty box at
        /// root's position.
        /// </summary>
        public Bounds GetBoundsAll(Transform root)
        {
            Renderer[] renderers = root.GetComponentsInChildren<Renderer>();
            if (renderers.Length == 0)
                return new Bounds(root.position, Vector3.zero);

            Bounds bounds = renderers[0].bounds;
            for (int i = 1; i < renderers.Length; i++)
                bounds.Encapsulate(renderers[i].bounds);
            return bounds;
        }
    }
}
