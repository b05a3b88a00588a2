/// <summary>
/// An analytics event key of the toolkit's own events: category and action, optionally the store.
/// </summary>
public class MtkAnalyticsKey
{
    public readonly string category;
    public readonly string action;
    public string store;

    public MtkAnalyticsKey(string category, string action)
    {
        this.category = category;
        this.action = action;
    }

    /// <summary>
    /// Adds the active store of the project settings.
    /// </summary>
    public MtkAnalyticsKey SetStore()
    {
        store = PrjSettings.instance.activePlatformSettings.appStore.ConvertToString();
        return this;
    }
}
