/*
 * Slides the owner along x at a fixed speed each frame and sends ArrivedEvent once the owner's x
 * minus the Vedro object's x is below DistanceToVedro.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Monster_Transform")]
	[Tooltip("Verification Correct Number Click")]
	public class KlyaksaOtpolzanie : FsmStateAction
	{ 
		[RequiredField]
		[Tooltip("The GameObject Clicked")]
		public FsmOwnerDefault gameObject;
		[RequiredField]
		[Tooltip("The GameObject Clicked")]
		public FsmFloat speed;
		public FsmFloat DistanceToVedro;

		public FsmEvent ArrivedEvent;

		public FsmGameObject Vedro;

		GameObject go;
		GameObject vedro;
		public override void OnEnter()
		{
			go = Fsm.GetOwnerDefaultTarget(gameObject);
			vedro = Vedro.Value;
		}

		public override void OnUpdate()
		{
			go.transform.position += new Vector3 (speed.Value * Time.deltaTime, 0, 0);
			// The difference is signed, not absolute. With owner x 300, Vedro x 100 and distance
			// 50, a leftward speed fires below x 150, while an owner already left of Vedro fires
			// at once.
			if (go.transform.position.x - vedro.transform.position.x< DistanceToVedro.Value) {
				Fsm.Event (ArrivedEvent);
			}
		}
	}
}
