/*
 * Builds an animation name and a sound name from an integer. The animation name always gets the
 * fixed base, because it is assigned before any change. The sound name gets a "0" suffix above 5
 * and a Medium, Low or High prefix.
 */
using UnityEngine.UI;
using HutongGames.PlayMaker;
using UnityEngine;
using SuperNumbers.Containers;
using JalroVia.Other;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Monster_String")]
	public class GetJungAnimName: FsmStateAction
	{
		public FsmInt NeededInt;
		public FsmString animName;
		public FsmString soundName;
		GameObject go;
		public override void OnEnter()
		{
			int neededNumber = NeededInt.Value;
			string name = "PERS_JUGGLING_1";
			animName.Value = name;
			if (neededNumber > 5) { name = name + "0"; }
			// Example: 8 becomes "PERS_JUGGLING_10", matches no listed case and falls to default,
			// giving "HighPERS_JUGGLING_10". 3 gives "LowPERS_JUGGLING_1".
			switch (neededNumber)
			{
				case 1:
				case 4:
				case 6:
					name =  "Medium" + name;
					break;
				case 3:
				case 7:
				case 9:
					name =  "Low" + name;
					break;
				default :
					name = "High" + name;
					break;
			}

			soundName.Value = name;

			Finish ();
		}


	}
}
