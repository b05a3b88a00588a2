/// <summary>
/// Helper for standart types format
/// </summary>
public static class MgFormatHelper
{
    /// <summary>
    /// Формат даты-времени UTC
    /// </summary>
    public const string utcDateTimeFormat = "yyyy.MM.dd HH:mm:ss.fff";
}
