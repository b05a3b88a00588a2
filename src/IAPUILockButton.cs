using UnityEngine;

/// <summary>
/// Lock over paid content: a tap opens the purchase view for the full version ("buyall").
/// </summary>
public class IAPUILockButton : ButtonWidget
{
	const string productId = "buyall";

	protected override void DoTouch()
	{
		InAppProducts.instance.ShowPurchaseView(productId);
	}
}
