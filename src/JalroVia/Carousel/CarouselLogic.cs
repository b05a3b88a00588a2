using System.Collections.Generic;
using MTK.Services.CrossPromotion;
using SuperNumbers.Containers;
using UnityEngine;

namespace JalroVia.Carousel
{
    /// <summary>
    /// Source of the main-menu carousel's characters: hands out numbers and promo icons from the pool
    /// LoadCharactersAsync fills, or fresh copies when no pooled one is free, and puts them on spawn
    /// points.
    /// </summary>
    public class CarouselLogic : MonoBehaviour
    {
        public static CarouselLogic instance;

        public List<GameObject> charactersObjectPool = new List<GameObject>();
        public GameObject numberPoolObjContainer;

        const string iconPart = "_Icon";
        const string poolPart = "_Pool";
        const string controlPart = "_PERS_CONTROL";

        void Awake()
        {
            instance = this;
        }

        void OnDestroy()
        {
            if (instance == this)
                instance = null;
        }

        /// <summary>
        /// name is a number ("3") or a promo icon ("1_Icon"). A free pooled object is taken first.
        /// Otherwise a number is copied from the container's characters and named "3_PERS_CONTROL",
        /// so it is destroyed rather than pooled when it leaves; an icon is a new promo copy "1_Icon".
        /// </summary>
        public GameObject InstanitateCharacter(string name)
        {
            GameObject pooled = charactersObjectPool.Find(x => x != null && (x.name == name || x.name == name + poolPart) && IsFree(x));
            if (pooled != null)
                return pooled;

            GameObject character;
            if (name.Contains(iconPart))
            {
                int index = int.Parse(name.Replace(iconPart, string.Empty)) - 1;
                character = CrossManager.instance.GetIconCopyByIndex(index).gameObject;
            }
            else
            {
                GameObject number = ContainerSingletone.instance.characters.Find(x => x.transform.GetChild(0).name.Split('_')[0] == name);
                character = Instantiate(number.transform.GetChild(0).gameObject);
                name += controlPart;
            }
            character.name = name;
            return character;
        }

        /// <summary>
        /// Puts the character at the spawn point's origin, keeping its own local rotation and scale;
        /// show also activates it (pooled characters wait inactive).
        /// </summary>
        public void SetTransformParams(GameObject character, Transform spawnPoint, bool show)
        {
            character.transform.SetParent(spawnPoint, false);
            character.transform.localPosition = Vector3.zero;
            if (show)
                character.SetActive(true);
        }

        /// <summary>
        /// Pooled objects not placed yet are free: still in the pool container, or promo copies
        /// without a parent.
        /// </summary>
        bool IsFree(GameObject pooled)
        {
            Transform parent = pooled.transform.parent;
            return parent == null || (numberPoolObjContainer != null && parent == numberPoolObjContainer.transform);
        }
    }
}
