using System.Collections.Generic;
using UnityEngine;

namespace SuperNumbers.Containers
{
    /// <summary>
    /// The scene's prefab references: blobs and characters by number, the exit view and the
    /// settings menu. instance is the live one.
    /// </summary>
    public class ContainerSingletone : MonoBehaviour
    {
        public static ContainerSingletone instance;

        public List<GameObject> blobs = new List<GameObject>();
        public List<GameObject> characters = new List<GameObject>();
        public GameObject exitView;
        public GameObject settingsMenu;

        void Awake()
        {
            instance = this;
        }

        void OnDestroy()
        {
            if (instance == this)
                instance = null;
        }
    }
}
