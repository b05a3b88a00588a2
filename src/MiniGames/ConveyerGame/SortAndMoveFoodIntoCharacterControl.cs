/*
 * Children of the owner whose names contain "GameObj" are ordered by local x, largest first, and
 * each is reparented under the first child of the character's next "BOX"-named child, in child
 * order, with its local position zeroed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;

namespace MiniGames.ConveyerGame
{
    // Passing food objets into ammount related with initial number
    public class SortAndMoveFoodIntoCharacterControl : FsmStateAction
    {
        public FsmOwnerDefault parentForFood;
        public FsmGameObject character;
        /// <summary>
        /// Filled by OnEnter before SetParentForAllObjects reads it.
        /// </summary>
        private List<GameObject> sortedFoodList;

        private const string boxPart = "BOX";
        private const string gameObjPart = "GameObj";

        public override void OnEnter()
        {
            sortedFoodList = GetSortedFoodList();

            SetParentForAllObjects();
            Finish();
        }

        private List<GameObject> GetSortedFoodList()
        {
            var foodList = new List<GameObject>();

            var foodParent = Fsm.GetOwnerDefaultTarget(parentForFood);
            foreach (Transform child in foodParent.transform)
            {
                if (child.name.Contains(gameObjPart))
                    foodList.Add(child.gameObject);
            }

            // For x values -50, 100 and 20 the order is 100, 20, -50, so the rightmost food goes
            // into the first box.
            foodList =
                foodList.OrderByDescending(obj => obj.transform.localPosition.x).ToList();
            return foodList;
        }

        private void SetParentForAllObjects()
        {
            List<GameObject> boxSlots = new List<GameObject>();
            foreach (Transform child in character.Value.transform)
            {
                if (child.name.Contains(boxPart))
                    boxSlots.Add(child.GetChild(0).gameObject);
            }

            // More food than box slots throws ArgumentOutOfRangeException at the first missing
            // slot; spare slots stay empty.
            for (int i = 0; i <= sortedFoodList.Count() - 1; i++)
            {
                sortedFoodList[i].transform.SetParent(boxSlots[i].transform);
                sortedFoodList[i].transform.localPosition = Vector3.zero;
            }
        }
    }
}
