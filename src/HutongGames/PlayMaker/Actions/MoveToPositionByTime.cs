/*
 * Moves the owner in a straight line from where it was on entry to a target over a fixed time,
 * then snaps onto the target, sends FinishEv and finishes. Leaving the state early also snaps the
 * owner onto the target.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Monster_Transform")]
	public class MoveToPositionByTime : FsmStateAction
	{ 
		[RequiredField]
		public FsmOwnerDefault gameObject;
		public FsmFloat Xpos;
		public FsmFloat Ypos;
		public FsmFloat Zpos;
		public FsmFloat time;
		public FsmBool X;
		public FsmBool Y;
		public FsmBool Z;
		public FsmEvent FinishEv;
		Vector3 StartPos;
		Vector3 Pos;
		float t;
		GameObject go;
		public override void OnEnter()
		{	
			go = Fsm.GetOwnerDefaultTarget(gameObject);
			Pos = go.transform.position;
			// An axis is replaced when its value is non-zero or its X, Y or Z flag is set; the
			// flag is what allows a target of exactly 0.
			if (Xpos.Value != 0f || X.Value) { Pos.x = Xpos.Value; }
			if (Ypos.Value != 0f || Y.Value) { Pos.y = Ypos.Value; }
			if (Zpos.Value != 0f || Z.Value) { Pos.z = Zpos.Value; }
			t = 0f;
			StartPos = go.transform.position;
		}
		public override void OnUpdate()
		{
			t+=Time.deltaTime;
			// t/time is the fraction travelled, so 0.5 s of a 2 s move puts the owner a quarter of
			// the way along.
			go.transform.position=StartPos+t/time.Value*(Pos-StartPos);
			if (t>time.Value) {
				go.transform.position = Pos;
				Fsm.Event (FinishEv);
				Finish ();
			}
		}
		public override void OnExit()
		{
			go.transform.position = Pos;
		}
	} 
}
