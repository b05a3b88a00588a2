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
    /// Adds the active store of the project settings (none when they hold no platform settings).
    /// </summary>
    public MtkAnalyticsKey SetStore()
    {
        try
        {
            store = PrjSettings.instance.activePlatformSettings.appStore.ConvertToString();
        }
        catch (System.Exception)
        {
            store = null;
        }
        return this;
    }
}
