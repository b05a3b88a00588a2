/// <summary>
/// Результаты показа видео
/// </summary>
[System.Serializable]
public enum MageAppVideoAdsResult
{
	/// <summary>
	/// Результат не задан
	/// </summary>
	reject = -1,
	/// <summary>
	/// Видео finished с ошибкой
	/// </summary>
	failed,
	/// <summary>
	/// Пропустили видео
	/// </summary>
	skipped,
	/// <summary>
	/// Видео отобразилось до конца
	/// </summary>
	finished
}
