/*
 * Copies the x and y size of the owner's BoxCollider into two float variables, then finishes. A
 * missing target or collider throws.
 */
using UnityEngine;

using Random = UnityEngine.Random;


namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Monster")]
	public class Get_BC_Size : FsmStateAction
	{
        public FsmOwnerDefault GO;
        public FsmFloat XSize; // XSize
        public FsmFloat YSize; // YSize

        public override void OnEnter()
		{
            var MyGO = Fsm.GetOwnerDefaultTarget(GO);
            BoxCollider MyBoxCollider = MyGO.GetComponent<BoxCollider>();
            // This is the collider's own size, so the transform's scale is not applied, and z is
            // dropped.
            XSize.Value = MyBoxCollider.size.x;
            YSize.Value = MyBoxCollider.size.y;

            Finish ();
		}
	}
}
