/*
 * Rebuilds the carousel's object pool in a coroutine started on Awake, one character every 0.1
 * seconds. Each character from the container is cloned, hidden, renamed and stripped of FSMs and
 * box colliders. After the characters, the promo icon copies for the current language are added.
 * The pool and its far-off container live on CarouselLogic, where ReinitSpawnpoints later checks
 * the pool size and parks objects by name.
 */
using MTK.Services.CrossPromotion;
using SuperNumbers.Containers;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace JalroVia.Carousel
{
    public class LoadCharactersAsync : MonoBehaviour
    {
        CarouselLogic _carousel;

        void Awake()
        {
            _carousel = CarouselLogic.instance;
            StartCoroutine(AsyncLoad());
        }

        IEnumerator AsyncLoad()
        {
            _carousel.charactersObjectPool.Clear();
            _carousel.numberPoolObjContainer = new GameObject("NumberObjPoolContainer");
            _carousel.numberPoolObjContainer.transform.position = Vector3.one * 5000;

            foreach (var number in ContainerSingletone.instance.characters)
            {
                var character = number.transform.GetChild(0).gameObject;
                character = Instantiate(character);
                character.transform.SetParent(_carousel.numberPoolObjContainer.transform);
                character.SetActive(false);
                // Keeps the text before the first underscore, so a clone named "7_A(Clone)"
                // becomes "7".
                character.name = character.name.Split('_')[0];

                _carousel.charactersObjectPool.Add(character);

                // Only descendants are cleaned; the clone's own root keeps its components.
                CleanupPrefab(character.transform);

                yield return new WaitForSeconds(0.1f);
            }

            for(int i = 0; i < CrossManager.instance.CountIconsForCurrentLanguage(); i++)
            {
                GameObject icon = CrossManager.instance.GetIconCopyByIndex(i).gameObject;
                // Names such as "1_Icon_Pool" are what DestroyTempCharacter matches to park icons
                // back in the pool.
                icon.name = (i + 1) + "_Icon_Pool";
                _carousel.charactersObjectPool.Add(icon);
            }
        }

        void CleanupPrefab(Transform characterTransform)
        {
            foreach (Transform child in characterTransform)
            {
                DeleteComponents(child);

                CleanupPrefab(child);
            }
        }

        void DeleteComponents(Transform childTransform)
        {
            var componentList = childTransform.GetComponents<Component>();

            foreach(var component in componentList)
            {
                if (component is PlayMakerFSM || component is BoxCollider)
                    Destroy(component);
            }
        }
    }
}
