/*
 * Reads which character sits first under BoxPers. It stores that character's number in PlayerPrefs
 * "NeededNumber" and in neededNumber, sets isPainted and sets neededChild to the character's first
 * child.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Monster_Level")]
	public class MainScreenGoToPlay : FsmStateAction
	{
		public FsmGameObject BoxPers;

		public FsmGameObject neededChild;
		public FsmInt neededNumber;

		public FsmVector3 zeroPositionMonster;

		public FsmBool isPainted;

		private int _charIndex;
		
		public override void OnEnter()
		{
			GetCurrentCharacterParam();
			SetPlayerPref(_charIndex, "NeededNumber");
			neededNumber.Value = _charIndex;

			Finish();
		}

		private void GetCurrentCharacterParam()
		{
			// Only the first child is examined, and the starting range of 99999 lets any child
			// closer than that pass the distance test.
			float range = 99999;
			Transform child = BoxPers.Value.transform.GetChild(0);
			Vector3 distanceVector = zeroPositionMonster.Value - child.position;
			distanceVector.z = 0;
			if (distanceVector.magnitude < range)
			{
				range = distanceVector.magnitude;

				// For an "_Icon" child nothing is updated, and _charIndex keeps its previous value
				// (0 on first use), which is still saved and output.
				if (child.name.Contains("_Icon")) return;

				// For example "3_PERS_CONTROL" parses to 3; any other suffix left in the name
				// makes int.Parse throw.
				_charIndex = int.Parse(child.name.Replace("_PERS_CONTROL", string.Empty));
				// Painted means the matching "3_NUM"-style object under BoxPers is inactive.
				isPainted.Value = !BoxPers.Value.FindChild(_charIndex + "_NUM").activeSelf;
				neededChild.Value = child.GetChild(0).gameObject;
			}
		}

		private void SetPlayerPref(int currentIndex, string prefName)
		{
			PlayerPrefs.SetInt(prefName, currentIndex);
		}

	}
}
