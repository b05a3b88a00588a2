/*
 * Bounces the owner inside an area bounded by MinPosition.y below and MinPosition.x/MaxPosition.x
 * at the sides. It moves with its own x and y speeds, falls under g, and reverses when crossing
 * the floor or a side wall. Each bounce scales the speed by a random factor from 0.8 to 1.25 and
 * clamps it between MinSpeed and MaxSpeed. Speeds are loaded from XSpeedv/YSpeedv on entry and
 * written back on exit, so motion carries over between visits to the state. rightLeft flips at
 * every side-wall bounce.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Monster_Transform")]
	public class MoverForSecondGame : FsmStateAction
	{ 
		[RequiredField]
		[Tooltip("The GameObject With All Other GObjs")]
		public FsmOwnerDefault gameObject;
		public FsmVector2 MinSpeed;
		public FsmVector2 MaxSpeed;
		public FsmVector2 MinPosition;
		public FsmVector2 MaxPosition;
		public FsmFloat g;
		private Vector3 LastPosition;
		public FsmFloat XSpeedv;
		public FsmFloat YSpeedv;
		public FsmBool rightLeft= true;
		private float XSpeed;
		private float YSpeed;
		GameObject go;
		public override void OnEnter()
		{	
			XSpeed = XSpeedv.Value;
			YSpeed = YSpeedv.Value;
			go = Fsm.GetOwnerDefaultTarget(gameObject);
			Vector3 position = go.transform.position;
			// The entry position is pushed one unit inside the floor and both walls so that the
			// crossing tests below start from inside the area.
			if (position.y < MinPosition.Value.y) {
				position.y = MinPosition.Value.y+1;
			}
			if (position.x > MaxPosition.Value.x) {
				position.x = MaxPosition.Value.x-1;
			}
			if (position.x < MinPosition.Value.x) {
				position.x = MinPosition.Value.x+1;
			}
			LastPosition = position;
			go.transform.position = position;
			// When rightLeft is false and the owner is within 5 units of the floor, the starting x
			// direction is reversed.
			if (!rightLeft.Value) {
				if (Mathf.Abs (position.y - MinPosition.Value.y) < 5f) {
					XSpeed = -XSpeed;
				}
			}
		}

		public override void OnUpdate()
		{
			float deltaTime = Time.deltaTime;
			Vector3 newPosition = LastPosition;
			newPosition.x+=XSpeed*deltaTime;
			newPosition.y+=YSpeed*deltaTime;
			YSpeed-= g.Value * deltaTime;
			// A bounce triggers only on the frame the owner crosses the floor. The position is not
			// corrected, so it can sit briefly below the floor while the now-upward speed carries
			// it back.
			if (LastPosition.y > MinPosition.Value.y) {
				if (newPosition.y < MinPosition.Value.y) {
					YSpeed = -YSpeed;
					// Random.value lies in [0,1], so the factor is 0.8 to 1.25. For example a fall
					// at -200 becomes 200 times the factor, then is clamped to [MinSpeed.y,
					// MaxSpeed.y].
					YSpeed *= 0.8f + Random.value * 0.45f;
					if (YSpeed > MaxSpeed.Value.y) {
						YSpeed = MaxSpeed.Value.y;
					}
					if (YSpeed < MinSpeed.Value.y) {
						YSpeed = MinSpeed.Value.y;
					}
				}
			}
			if (LastPosition.x > MinPosition.Value.x) {
				if (newPosition.x < MinPosition.Value.x) {
					// The speed is reversed before the clamp, so the clamp applies to the new,
					// positive rightward speed.
					XSpeed = -XSpeed;
					XSpeed *= 0.8f + Random.value * 0.45f;
					if (XSpeed > MaxSpeed.Value.x) {
						XSpeed = MaxSpeed.Value.x;
					}
					if (XSpeed < MinSpeed.Value.x) {
						XSpeed = MinSpeed.Value.x;
					}
					rightLeft.Value = !rightLeft.Value;
				}
			}
			if (LastPosition.x < MaxPosition.Value.x) {
				if (newPosition.x > MaxPosition.Value.x) {
					// The speed is scaled and clamped while still positive and only then negated,
					// so the right wall also clamps the positive magnitude.
					XSpeed *= 0.8f + Random.value * 0.45f;
					if (XSpeed > MaxSpeed.Value.x) {
						XSpeed = MaxSpeed.Value.x;
					}
					if (XSpeed < MinSpeed.Value.x) {
						XSpeed = MinSpeed.Value.x;
					}
					XSpeed = -XSpeed;
					rightLeft.Value = !rightLeft.Value;
				}
			}
			go.transform.position=newPosition;
			LastPosition = newPosition;
		}
		public override void OnExit()
		{	
			// Saves the live speeds so the next entry resumes the same motion.
			XSpeedv.Value= XSpeed;
			YSpeedv.Value= YSpeed;
		}
	}	
}
