/*
 * Destroys every child of the owner object, then finishes.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Monster_GameObject")]
    [Tooltip("Verification is anim plaing")]
    public class DestroyAllChildrenGO : FsmStateAction
    {
        public FsmOwnerDefault gameObject; 

        public override void OnEnter()
        {
            GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
            int numChild = go.transform.childCount;

            if (numChild > 0)
            {
                // Walking from the last index down keeps the remaining indexes valid whatever the
                // removal timing. A missing owner throws on the transform access above.
                for (int i = numChild-1; i >=0; i--)
                {
                    GameObject ChildGameObj = go.transform.GetChild(i).gameObject;
                    GameObject.Destroy(ChildGameObj);                    
                }
            }
            Finish();
        }

    }
}
