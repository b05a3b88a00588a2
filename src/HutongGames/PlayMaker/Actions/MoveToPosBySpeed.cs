/*
 * Moves the owner in a straight line to a target at a constant speed, snapping onto the target and
 * sending FinishEv once the computed travel time has passed.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Monster_Transform")]
	public class MoveToPosBySpeed : FsmStateAction
	{ 
		[RequiredField]
		public FsmOwnerDefault gameObject;
		public FsmFloat Xpos;
		public FsmFloat Ypos;
		public FsmFloat Zpos;
		public FsmFloat speed;
		public FsmEvent FinishEv;
		Vector3 StartPos;
		Vector3 Pos;
		float t;
		float time;
		GameObject go;

		/// <summary>
		/// Euclidean length over all three axes, the same value as Vector3.magnitude.
		/// </summary>
		public float range(Vector3 A)
		{
			return Mathf.Sqrt(A.x*A.x+A.y*A.y+A.z*A.z);
		}
		public override void OnEnter()
		{	
			go = Fsm.GetOwnerDefaultTarget(gameObject);

			Pos = go.transform.position;
			// A zero coordinate means "keep the current value", so an axis cannot be sent to
			// exactly 0.
			if (Xpos.Value != 0f) { Pos.x = Xpos.Value; }
			if (Ypos.Value != 0f) { Pos.y = Ypos.Value; }
			if (Zpos.Value != 0f) { Pos.z = Zpos.Value; }
			StartPos = go.transform.position;
			// Duration is distance over speed. For example 10 units at 5 units per second gives 2
			// s; a zero speed or zero distance makes the division degenerate.
			time= range(Pos-StartPos)/speed.Value;
			t = 0f;
		}
		public override void OnUpdate()
		{
			t+=Time.deltaTime;
			go.transform.position=StartPos+t/time*(Pos-StartPos);
			if (t>time) {
				go.transform.position = Pos;
				Fsm.Event (FinishEv);
			}
		}
	}
}
