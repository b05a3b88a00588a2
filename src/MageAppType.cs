/// <summary>
/// Типы приложений
/// </summary>
[System.Serializable]
public enum MageAppType
{
	/// <summary>
	/// Freemium приложение
	/// </summary>
	freemium,
	///<summary>
	/// Платное приложение
	///</summary>
	paid,
	///<summary>
	/// Free приложение
	///</summary>
	free,
	/// <summary>
	/// SubscriptionPaywall приложение
	/// </summary>
	paywall = 4
}
