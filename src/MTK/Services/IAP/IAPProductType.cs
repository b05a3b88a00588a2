/*
 * Product kinds for purchases: non-consumable (0) or subscription (1).
 */
namespace MTK.Services.IAP
{
    public enum IAPProductType
    {
        NonConsumable = 0,
        Subscription = 1
    }
}
