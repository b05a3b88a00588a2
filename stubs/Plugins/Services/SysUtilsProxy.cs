// Stand-in for the device utilities: this host is no TV and has no Android API level.

/// <summary>
/// Device facts and other apps. A test names the one installed app; opening an app is recorded.
/// </summary>
public static class SysUtilsProxy
{
    public static bool isTV = false;
    public static int apiLevel = 0;

    /// <summary>The app id that counts as installed; null for none.</summary>
    public static string InstalledAppForTest;
    /// <summary>The app id of the last OpenApp call, null before any.</summary>
    public static string LastOpenedApp;

    public static bool AppIsInstalled(string appId)
    {
        return appId != null && appId == InstalledAppForTest;
    }

    public static void OpenApp(string appId, bool newTask)
    {
        LastOpenedApp = appId;
    }
}
