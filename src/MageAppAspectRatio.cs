/// <summary>
/// Форматы экранов (16:9 и тп)
/// </summary>
[System.Serializable]
public enum MageAppAspectRatio
{
	/// <summary>
	/// Values are not ordered by ratio, so they should not be compared numerically.
	/// </summary>
	AspectOthers = -2,
	Aspect5by4 = -1,
	Aspect4by3 = 0,
	Aspect3by2 = 1,
	Aspect16by10 = 2,
	Aspect16by9 = 3
}
