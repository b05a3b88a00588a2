// Stand-in for the store review service: requests are recorded, no store is opened.

/// <summary>
/// Asks the store for a review. In the old mode a review request opens the store page instead.
/// </summary>
public static class ReviewRequestProxy
{
    private static bool _oldMode;

    /// <summary>"review" (in-app review asked) or "open" (store page opened), null before any.</summary>
    public static string LastRequest;

    public static void SetOldMode(bool oldMode)
    {
        _oldMode = oldMode;
    }

    public static void RequestReview()
    {
        LastRequest = _oldMode ? "open" : "review";
    }

    public static void OpenReview()
    {
        LastRequest = "open";
    }
}
