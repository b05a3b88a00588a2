/*
 * Copies the current language string from the app state into a PlayMaker string variable and
 * finishes as soon as the state is entered.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Monster_String")]
	public class GetCurrentLanguage : FsmStateAction
	{
		public FsmString storeLanguage;


		public override void OnEnter()
		{
			storeLanguage.Value = AppState.instance.currentLangStr;
			Finish ();

		}
	}
}
