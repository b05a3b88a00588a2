/// <summary>
/// An analytics (and remote settings) key of the app's own events: category and action.
/// </summary>
public class AppAnalyticsKey
{
    public readonly string category;
    public readonly string action;

    public AppAnalyticsKey(string category, string action)
    {
        this.category = category;
        this.action = action;
    }
}
