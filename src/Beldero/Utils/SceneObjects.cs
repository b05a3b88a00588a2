using UnityEngine;

namespace Beldero.Utils
{
    public static class SceneObjects
    {
        /// <summary>
        /// The first T in the scene (inactive objects too when includeInactive); with none found,
        /// a new object holding a T when create is set, else null.
        /// </summary>
        public static T FirstComponent<T>(bool includeInactive, bool create) where T : Component
        {
            T[] found = Object.FindObjectsOfType<T>(includeInactive);
            if (found.Length > 0)
                return found[0];
            return create ? new GameObject(typeof(T).Name).AddComponent<T>() : null;
        }
    }
}
