/*
 * Points every active Looker under the Vedro object, including one on Vedro itself, at the owner's
 * transform, then finishes. GetComponentsInChildren skips inactive children by default.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Monster_GameObject")]
	[Tooltip("Verification Correct Number Click")]
	public class LoockerControl : FsmStateAction
	{	
		[RequiredField]
		[Tooltip("The GameObject Clicked")]
		public FsmOwnerDefault gameObject;
		public FsmGameObject Vedro;

		GameObject go;
		public override void OnEnter()
		{
			go = Fsm.GetOwnerDefaultTarget(gameObject);
			Looker[] lookers = Vedro.Value.GetComponentsInChildren<Looker>();
			foreach(Looker looker in lookers)
			{
				looker.lookObject=go.transform;
			}
			Finish();
		}
	}
}
