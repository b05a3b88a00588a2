/*
 * Reads the main camera's orthographic half-height, its half-width (half-height times aspect), its
 * aspect ratio and its world position into PlayMaker variables, then finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Monster_Camera")]
	public class GetMainCameraParam : FsmStateAction
	{
		public FsmFloat XSize;
		public FsmFloat YSize;
		public FsmFloat aspect;
		public FsmVector3 Pos;


		public override void OnEnter()
		{
			Camera cam = Camera.main;
			XSize.Value = cam.orthographicSize * cam.aspect;
			YSize.Value = cam.orthographicSize;
			aspect.Value = cam.aspect;
			Pos.Value = cam.gameObject.transform.position;
			Finish ();

		}
	}
}
