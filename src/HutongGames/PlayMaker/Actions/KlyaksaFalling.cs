/*
 * Drops the owner straight down at a fixed speed each frame. Each frame it sends ArrivedEvent
 * while the owner's XY distance to the Vedro object is under CheckedDistanceToVedro, and
 * EndFalling while the owner is below a Y floor. On entry it runs the distance check once and
 * sends ToOtpolzaniye if the owner already starts below MinYOtpuskaniye. It also raises the floor
 * by 140 on screens with an aspect ratio of 0.47 or less.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Monster_Transform")]
	[Tooltip("Verification Correct Number Click")]
	public class KlyaksaFalling : FsmStateAction
	{ 
		[RequiredField]
		[Tooltip("The GameObject Clicked")]
		public FsmOwnerDefault gameObject;
		[RequiredField]
		[Tooltip("SpeedFalling")]
		public FsmFloat speed;

		[Tooltip("Limit Y")]
		[RequiredField]
		public FsmFloat MinY;
		public FsmGameObject Vedro;

		public FsmEvent ArrivedEvent;
		public FsmEvent EndFalling;
		public FsmEvent ToOtpolzaniye;

		public FsmFloat CheckedDistanceToVedro;
		public FsmFloat MinYOtpuskaniye;

		GameObject go;

		private float _yBorder;

		public override void OnEnter()
		{
			go = Fsm.GetOwnerDefaultTarget(gameObject);

			CheckRangeToFinishObj(CheckedDistanceToVedro.Value);

			if (go.transform.position.y < MinYOtpuskaniye.Value)
			{
				Fsm.Event(ToOtpolzaniye);
			}

			_yBorder = MinY.Value;

			// Aspect is width over height, so only tall, narrow screens qualify. For example
			// 1080x2340 gives about 0.46 and moves a MinY of -500 up to -360.
			if (Camera.main.aspect <= 0.47f)
				_yBorder += 140;
		}

		public override void OnUpdate()
		{
			go.transform.position -= new Vector3 (0, speed.Value * Time.deltaTime, 0);

			// The check runs every frame, so EndFalling keeps being sent while the owner stays
			// below the floor and the state is unchanged.
			if (go.transform.position.y < _yBorder) {
				Fsm.Event (EndFalling);
			}

			CheckRangeToFinishObj(CheckedDistanceToVedro.Value);
		}

		private void CheckRangeToFinishObj(float distance)
		{
			GameObject blob = Fsm.GetOwnerDefaultTarget(gameObject);

			GameObject bowl = Vedro.Value;

			Vector3 blobPosition = blob.transform.position;
			// Z is zeroed on both positions so that depth offsets do not count toward the arrival
			// distance.
			blobPosition = new Vector3(blobPosition.x, blobPosition.y, 0);

			Vector3 vedroPosition = bowl.transform.position;
			vedroPosition = new Vector3(vedroPosition.x, vedroPosition.y, 0);

			if (Vector3.Distance(blobPosition, vedroPosition) < distance) {
				Fsm.Event (ArrivedEvent);
			}
		}
	}
}
