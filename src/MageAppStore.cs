/// <summary>
/// Платформы сторы
/// </summary>
[System.Serializable]
public enum MageAppStore
{
	/// <summary>
	/// Numbers are explicit. Appletv, 4, is listed after amazon.
	/// </summary>
	std = 1,             //std - standalone, mobile, windows phone, amazon
	apple = 2,
	google = 3,
	amazon = 5,
	appletv = 4
}
