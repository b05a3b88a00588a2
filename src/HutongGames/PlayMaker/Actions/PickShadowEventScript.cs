/*
 * Checks whether the owner was dropped near its matching shadow. It scans the children of
 * ParentShadow for one named exactly like ParentGO whose XY distance to the owner is under
 * Distance. The first match is stored and CorrectShadowFounded is sent; if there is no match, Not
 * is sent.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Monster_GameObject")]
    public class PickShadowEventScript : FsmStateAction
    {
        [RequiredField]
        public FsmOwnerDefault gameObject;
        public FsmGameObject ParentShadow;
        public FsmGameObject ParentGO;
        public FsmGameObject store;
        public FsmFloat Distance;
        public FsmEvent CorrectShadowFounded;
        public FsmEvent Not;

        public override void OnEnter()
        {
            GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
            GameObject shadows = ParentShadow.Value;

            for (int i = 0; i < shadows.transform.childCount; i++)
            {
                GameObject shadow = shadows.transform.GetChild(i).gameObject;
                if (shadow.name == ParentGO.Value.name && (range(shadow.transform.position - go.transform.position)<Distance.Value)) {
                    store.Value = shadow;
                    Fsm.Event (CorrectShadowFounded);
                    Finish ();
                    return;
                }
            }
            Fsm.Event (Not);
            Finish ();
        }

		/// <summary>
		/// Only x and y count, so depth differences between the shadow and the owner are ignored.
		/// </summary>
		public float range (Vector3 V)
		{
			return Mathf.Sqrt( V.x*V.x + V.y*V.y);
		}
    }
}
