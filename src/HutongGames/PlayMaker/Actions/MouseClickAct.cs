/*
 * Plays a click sound and can play the owner's parent Animation as a bounce.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Monster_GameObject")]
	public class MouseClickAct : FsmStateAction
	{
		public FsmOwnerDefault owner;
		public FsmBool NeedToBounce;
		public override void OnEnter()
		{
			GameObject go = Fsm.GetOwnerDefaultTarget(owner); 
			AudioClip clickSound = Resources.Load("Sounds/Click") as AudioClip;
			// The click is muted during the first second after a level load.
			if (clickSound != null && Time.timeSinceLevelLoad > 1f)
				ScenarioUtils.PlaySound(clickSound, 1, 1, false, false);
			if (go != null) {
				// The bounce needs the owner to have a parent, and an animation already playing is
				// not restarted by repeated clicks.
				if (NeedToBounce.Value && go.transform.parent.GetComponent<Animation>()!=null && !go.transform.parent.GetComponent<Animation>().isPlaying) {
					go.transform.parent.GetComponent<Animation>().Play ();
				}
			}
			Finish ();
		}
	} 
}
