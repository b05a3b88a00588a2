using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Monster_GameObject")]
    [Tooltip("change to corr")]
    public class ChangerToCorrectNum : FsmStateAction
    {
        [RequiredField]
        public FsmOwnerDefault gameObject;
        [Tooltip("The Correct Number")]
        public FsmInt CorrectNumber;
        [Tooltip("The Wait Time")]
        public FsmFloat TimeForWait;
        [Tooltip("Bool for first round")]
        public FsmBool IsThisFirstRound = true;
        public FsmGameObject storeResult;
        // Code that runs on entering the state.

        public override void OnEnter()
        {
            // The wait gets shorter for higher numbers and is jittered to 80–120%. Example: number
            // 5 gives 1.5 × 0.8..1.2, so 1.2 to 1.8 s.
            TimeForWait.Value = (2 - CorrectNumber.Value * 0.10f) * (0.80f + UnityEngine.Random.value*0.40f);

            DoGetRandomChild();

            Finish();
        }

        private void DoGetRandomChild()
        {
            GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
            if (go == null)
            {
                return;
            }

            int childCount = go.transform.childCount;
            if (childCount == 0)
            {
                return;
            }

            // The chance of picking the correct child falls by 2% per number, from 60%. Example: 5
            // gives 50%. The first round always picks it and then clears the flag; otherwise a
            // random child is stored.
            if (UnityEngine.Random.value < (0.60f - CorrectNumber.Value * 0.020f) || IsThisFirstRound.Value)
            {
                IsThisFirstRound.Value = false;
                string numberName = CorrectNumber.Value.ToString();
                GameObject neededChild = MgUnityExtension.FindChild(go, numberName + "_NUM");
                // When no "<n>_NUM" child exists, storeResult keeps its earlier value.
                if (neededChild)
                {
                    storeResult.Value = neededChild;
                }
            }
            else
            {
                storeResult.Value = go.transform.GetChild(UnityEngine.Random.Range(0, childCount)).gameObject;
            }
        }
    }
}
