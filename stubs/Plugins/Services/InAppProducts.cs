// Stand-in for the in-app billing service: nothing is ever bought here.
using System.Collections.Generic;

/// <summary>
/// Answers whether a product is paid for. Every product is unpaid unless a test unlocked it;
/// the purchase view is only recorded.
/// </summary>
public class InAppProducts : GlobalSingletonBehaviour<InAppProducts>
{
    private readonly HashSet<string> _unlocked = new HashSet<string>();

    /// <summary>The product of the last ShowPurchaseView call, "" before any.</summary>
    public string LastPurchaseRequest;

    public bool GetUnlock(string productId)
    {
        return _unlocked.Contains(productId);
    }

    public void SetUnlockForTest(string productId, bool unlocked)
    {
        if (unlocked)
        {
            _unlocked.Add(productId);
        }
        else
        {
            _unlocked.Remove(productId);
        }
    }

    public void ShowPurchaseView(string productId)
    {
        LastPurchaseRequest = productId;
    }
}
