/*
 * Takes the owner's direct children, orders them by local x from largest to smallest and stores
 * the first three in FSM variables, then finishes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using HutongGames.PlayMaker;

namespace MiniGame.HideAndSeek
{
    public class SortingCharacters : FsmStateAction
    {
        public FsmOwnerDefault owner;

        public FsmGameObject storeFirstNumber;
        public FsmGameObject storeSecondNumber;
        public FsmGameObject storeThirdNumber;

        public override void OnEnter()
        {
            GameObject ownerGO = Fsm.GetOwnerDefaultTarget(owner);

            Sort(ownerGO);

            Finish();
        }

        /// <summary>
        /// Orders the direct children by local x, largest first.
        /// </summary>
        public void Sort(GameObject parent)
        {
            List<GameObject> numbersList = new List<GameObject>();

            foreach(Transform child in parent.transform)
            {
                numbersList.Add(child.gameObject);
            }

            // OrderBy is stable, so children with equal x keep their hierarchy order.
            var sortedDescending = from o in numbersList orderby o.transform.localPosition.x descending select o;

            numbersList = sortedDescending.ToList();

            // Fewer than three children make these indexers throw ArgumentOutOfRangeException.
            storeFirstNumber.Value = numbersList[0];
            storeSecondNumber.Value = numbersList[1];
            storeThirdNumber.Value = numbersList[2];
        }
    }
}
