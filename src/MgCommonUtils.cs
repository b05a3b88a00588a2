using System;

/// <summary>
/// App version numbers and store links.
/// </summary>
public static class MgCommonUtils
{
    /// <summary>
    /// "Major.Minor.Build.Revision" with missing or non-numeric parts read as 0, e.g. "4.0.6" is 4.0.6.0.
    /// </summary>
    public static Version GetAppVersion(string version)
    {
        int[] parts = new int[4];
        string[] texts = (version ?? string.Empty).Split('.');
        for (int i = 0; i < parts.Length && i < texts.Length; i++)
            int.TryParse(texts[i], out parts[i]);
        return new Version(parts[0], parts[1], parts[2], parts[3]);
    }

    /// <summary>
    /// Code of the asset bundles, shared by every revision of a build, e.g. 4.0.6.2 gives 40006.
    /// </summary>
    public static int GetAssetBundleCode(Version version)
    {
        return version.Major * 10000 + version.Minor * 100 + Math.Max(version.Build, 0);
    }

    /// <summary>
    /// Code of the app build, e.g. 4.0.6.2 gives 4000602.
    /// </summary>
    public static int GetAppBundleCode(Version version)
    {
        return version.Major * 1000000 + version.Minor * 10000 + Math.Max(version.Build, 0) * 100 + Math.Max(version.Revision, 0);
    }

    /// <summary>
    /// The store page of the app id in the active store (a store link carries no referrer here).
    /// </summary>
    public static string GetAppStoreUriWithoutRef(string appId)
    {
        MageAppStore store = PrjSettings.instance.activePlatformSettings.appStore;
        switch (store)
        {
            case MageAppStore.apple:
            case MageAppStore.appletv:
                return "https://itunes.apple.com/app/id" + appId;
            case MageAppStore.amazon:
                return "https://www.amazon.com/gp/mas/dl/android?p=" + appId;
            default:
                return "https://play.google.com/store/apps/details?id=" + appId;
        }
    }
}
