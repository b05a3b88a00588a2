/// <summary>
/// Платформы
/// </summary>
[System.Serializable]
public enum MageAppPlatform
{
	/// <summary>
	/// Numbers are explicit and not contiguous. Keep them fixed.
	/// </summary>
	unityeditor = 0,
	ios = 8,
	android = 11,
	wsa = 18,
	tvos = 31,
}
