/*
 * Plays a localized spoken number at the main camera's position. The clip is loaded from Resources
 * by current language and by a number taken either from the owner's name or from numStartIndex.
 */
using UnityEngine;


namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Monster_Audio")]
	public class Monsters_AudioNumClick : FsmStateAction
	{
		public FsmOwnerDefault owner;
		public FsmInt numStartIndex = 1;
		public FsmBool playFromIndex = false;

		string _fullPath;
		const string partOfPath = "Sounds/_NumberSounds/";
		const string numberPart = "/NUMBER_";

		public override void OnEnter()
		{
			if (!playFromIndex.Value)
			{
				GameObject go = Fsm.GetOwnerDefaultTarget(owner);
				// The text before the first '_' is taken and every 'R' and 'N' is removed. For
				// example "R7_Button" gives "7" and the path
				// "Sounds/_NumberSounds/<lang>/NUMBER_7".
				_fullPath = go.name.Split('_')[0];
				_fullPath = _fullPath.Replace("R", string.Empty);
				_fullPath = _fullPath.Replace("N", string.Empty);
			}
			else
				_fullPath = numStartIndex.Value.ToString();

			_fullPath = partOfPath + AppState.instance.currentLangStr + numberPart + _fullPath;

			AudioClip startSound = Resources.Load(_fullPath) as AudioClip;
			// A missing clip loads as null and is skipped without any sound or error.
			if(startSound)
			AudioSource.PlayClipAtPoint(startSound, Camera.main.transform.position);

			Finish();
		}
	}

}
