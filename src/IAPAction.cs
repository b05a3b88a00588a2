/*
 * Serializable in-app purchase actions; PurchasePick is explicitly numbered 6, so 5 goes unused.
 */
using System;

[Serializable]
public enum IAPAction
{
    None,
    Close,
    Restore,
    Purchase,
    PurchaseFull,
    PurchasePick = 6,
}
