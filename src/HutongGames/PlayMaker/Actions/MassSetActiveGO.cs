/*
 * Sets each non-null object in the gameObjects array active or inactive according to IsActive,
 * then finishes; null entries are skipped.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Monster_GameObject")]
	[Tooltip("Verification is anim plaing")]
	public class MassSetActiveGO : FsmStateAction
	{
		public FsmGameObject[] gameObjects;
		public FsmBool IsActive;
		GameObject go;
		public override void OnEnter()
		{
			foreach(FsmGameObject target in gameObjects)
			{
				if(target.Value!=null)
				target.Value.SetActive(IsActive.Value);
			}
			Finish();
		}
	}
}
