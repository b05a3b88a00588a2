/// <summary>
/// Serializable brand identifiers with explicit values 1, 2, 3 and 6.
/// </summary>
[System.Serializable]
public enum MageAppBrand
{
	MAGE = 1,
	BELDERO = 2,
	WOOOW = 3,
    PUBLISHER = 6
}
