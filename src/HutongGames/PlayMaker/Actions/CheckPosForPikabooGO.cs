/*
 * Tests whether a position keeps at least a given distance, in x and y only, from every child of
 * two parent objects, and stores the answer in a bool. OnEnter walks both child lists and
 * CheckDistance judges each offset.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Monster_Vector3")]
    [Tooltip("change to corr")]
    public class CheckPosForPikabooGO : FsmStateAction
    {
        public FsmVector3 posToTest;
        public FsmGameObject Parent1;
        public FsmGameObject Parent2;
        public FsmFloat distance;

        public FsmBool storeValue;

        private Vector3 thisPos;
        private Vector3 otherPos;
        private bool good = true;
        // Code that runs on entering the state.


        public override void OnEnter()
        {
            // Both are reset on every entry, because good is a field and would otherwise keep a
            // false from an earlier run.
            storeValue.Value = true;
            good = true;

            GameObject parent1 = Parent1.Value;
            GameObject parent2 = Parent2.Value;


            int numChild1 = parent1.transform.childCount;
            int numChild2 = parent2.transform.childCount;

            if (numChild1 > 0)
            {
                for (int i = 0; i < numChild1; i++)
                {
                    if (CheckDistance(posToTest.Value - parent1.transform.GetChild(i).position))
                    {
                        // The loop does not stop at the first hit; a single close child is enough
                        // to make the result false.
                        good = false;
                    }
                }
            }

            if (numChild2 > 0)
            {
                for (int i = 0; i < numChild2; i++)
                {
                    if (CheckDistance(posToTest.Value - parent2.transform.GetChild(i).position))
                    {
                        good = false;
                    }
                }
            }
            storeValue.Value = good;

            Finish();
        }

        public bool CheckDistance(Vector3 offset)
        {
            // z is ignored, so an offset of (3, 4, 100) measures 5. A child exactly at the
            // distance does not count as close.
            float planarDistance = Mathf.Sqrt(offset.x * offset.x + offset.y * offset.y);
            return planarDistance < distance.Value;
        }
    }
}
