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
            storeValue.Value = true;
            good = true;

            GameObject _Parent1 = Parent1.Value;
            GameObject _Parent2 = Parent2.Value;


            int numChild1 = _Parent1.transform.childCount;
            int numChild2 = _Parent2.transform.childCount;

            if (numChild1 > 0)
            {
                for (int i = 0; i < numChild1; i++)
                {
                    if (CheckDistance(posToTest.Value - _Parent1.transform.GetChild(i).position))
                    {
                        good = false;
                    }
                }
            }

            if (numChild2 > 0)
            {
                for (int i = 0; i < numChild2; i++)
                {
                    if (CheckDistance(posToTest.Value - _Parent2.transform.GetChild(i).position))
                    {
                        good = false;
                    }
                }
            }
            storeValue.Value = good;

            Finish();
        }

        public bool CheckDistance(Vector3 V1)
        {
            // Only x and y count; depth (z) is ignored.
            float s = Mathf.Sqrt(V1.x * V1.x + V1.y * V1.y);
            return (s < distance.Value);
        }
    }
}
