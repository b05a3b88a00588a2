/*
 * Flies the owner along a ballistic arc each frame. X speed is constant, Yspd is reduced by
 * Gravity, z stays at its entry value, and the owner spins about the view axis. TimeForFly and
 * Yspd are FSM variables and are decremented in place, so their changes persist after the state
 * ends. timerEvent is sent every frame once TimeForFly drops below zero.
 */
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
		private float startZ;
		GameObject go;
		public override void OnEnter()
		{
			go = Fsm.GetOwnerDefaultTarget(gameObject);
			startZ = go.transform.position.z;
		}
		public override void OnUpdate()
		{
			Vector3 position = go.transform.position;
			float x = position.x;
			float y = position.y;
			float deltaTime = Time.deltaTime;
			TimeForFly.Value-= deltaTime;
			x += Xspd.Value * deltaTime;
			y += Yspd.Value * deltaTime;
			// Y moves with the speed from before this frame's gravity step. For example Yspd 100
			// with Gravity 50 over 0.1 s moves y by 10 and leaves Yspd at 95.
			Yspd.Value -= Gravity.Value * deltaTime;
			position = new Vector3 (x, y, startZ); 
			go.transform.position = position;
			go.transform.Rotate (Vector3.back, spdrotate.Value * Time.deltaTime);
			if (TimeForFly.Value<0f) {
				Fsm.Event (timerEvent);
			}
		}
	}
}
