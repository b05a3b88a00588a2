/*
 * Reports two purchase-related values to a PlayMaker graph: a flag that is true only for a
 * non-paid build with the "buyall" unlock, and a content count.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Morgan_UniAction")]
	public class GetFullLiteFlag : FsmStateAction
	{
		public FsmBool storeValue;
		public FsmInt freeContent;

		public override void OnEnter()
		{
			storeValue.Value = AppSettings.instance.appInfo.activeAppType != MageAppType.paid && InAppProducts.instance.GetUnlock("buyall");
			// Non-paid builds read the count from PlayerPrefs "FreeContent", which defaults to 4
			// when unset; paid builds always get 10.
			freeContent.Value = AppSettings.instance.appInfo.activeAppType != MageAppType.paid ? PlayerPrefs.GetInt("FreeContent", 4) : 10;
			Finish ();

		}
	}
}
