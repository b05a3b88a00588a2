/// <summary>
/// Builds the key strings: "mtk_&lt;category&gt;_&lt;action&gt;[_&lt;store&gt;]" for toolkit
/// keys, "&lt;category&gt;_&lt;action&gt;" for app keys, e.g. "mtk_as_butExit_std", "ads_handleShowParam".
/// </summary>
public static class AnalyticsKey
{
    public static string Create(MtkAnalyticsKey key)
    {
        string result = "mtk_" + key.category + "_" + key.action;
        return string.IsNullOrEmpty(key.store) ? result : result + "_" + key.store;
    }

    public static string Create(AppAnalyticsKey key)
    {
        return key.category + "_" + key.action;
    }
}
