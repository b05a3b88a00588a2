/*
 * Fills the spawn points in order with consecutive entries from the carousel list, starting two
 * entries before the wanted one so that it lands on the third point. The list is rebuilt through
 * PromoInitialize and kept in the static charCollection, which ReinitSpawnpoints reads later. A
 * stored lastCharacter wins over neededNum and is cleared once used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;
using MTK.Services.CrossPromotion;
using JalroVia.Carousel;

namespace Assets.Scripts.Lornetra
{
    [ActionCategoryAttribute("Monster_GameObject")]
    public class SpawnpointInitialization : FsmStateAction
    {
        public FsmOwnerDefault owner;

        public GameObject[] spawnPoints;
        public FsmInt neededNum;
        public FsmString lastCharacter;

        int _neededIndex;

        public static List<string> charCollection = new List<string>();

        public override void OnEnter()
        {
            charCollection = PromoInitialize.GetCorrectPromoList(CrossManager.instance.CountIconsForCurrentLanguage());

            if (String.IsNullOrEmpty(lastCharacter.Value))
            {
                int number = neededNum.Value != 0 ? neededNum.Value : 1;
                _neededIndex = charCollection.FindIndex(x => x == number.ToString()) - 2;
            }
            else
            {
                _neededIndex = charCollection.FindIndex(x => x == lastCharacter.Value) - 2;
                lastCharacter.Value = String.Empty;
            }

            foreach (GameObject spawnPoint in spawnPoints)
            {
                // Indices wrap around the list: with "1" to "10" and neededNum 1 the start is -2,
                // which becomes 8, giving "9", "10", "1", "2" and so on. Each wrap corrects by one
                // list length only.
                if (_neededIndex <= -1)
                    _neededIndex = charCollection.Count - Mathf.Abs(_neededIndex);

                if(_neededIndex >= charCollection.Count)
                    _neededIndex = _neededIndex - charCollection.Count;

                GameObject character = CarouselLogic.instance.InstanitateCharacter(charCollection[_neededIndex]);
                CarouselLogic.instance.SetTransformParams(character, spawnPoint.transform, true);

                _neededIndex++;
            }

            Finish();
        }
    }
}
