using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Monster_Transform")]
	public class Mover4Firework : FsmStateAction
	{ 
		[RequiredField]
		public FsmOwnerDefault gameObject;

		public FsmFloat Gravity;
		public FsmFloat Xspd;
		public FsmFloat Yspd;
		public FsmFloat TimeForFly;
		public FsmFloat spdrotate;
		public FsmEvent timerEvent;
		private float zp;
		GameObject go;
		public override void OnEnter()
		{
			go = Fsm.GetOwnerDefaultTarget(gameObject);
			zp = go.transform.position.z;
		}
		/// <summary>
		/// Simple ballistic step. TimeForFly and Yspd are written back into the FSM variables, so
		/// reuse needs them reset.
		/// </summary>
		public override void OnUpdate()
		{
			Vector3 V = go.transform.position;
			float cx = V.x;
			float cy = V.y;
			float DT = Time.deltaTime;
			TimeForFly.Value-= DT;
			cx += Xspd.Value * DT;
			cy += Yspd.Value * DT;
			Yspd.Value -= Gravity.Value * DT;
			// z stays pinned to its entry value.
			V = new Vector3 (cx, cy, zp); 
			go.transform.position = V;
			go.transform.Rotate (Vector3.back, spdrotate.Value * Time.deltaTime);
			if (TimeForFly.Value<0f) {
				Fsm.Event (timerEvent);
			}
		}
	}
}
