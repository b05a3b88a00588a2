using UnityEngine;

/// <summary>
/// The UI sounds of the app.
/// </summary>
public static class MgAudioHelper
{
    /// <summary>
    /// Plays the click sound named by AppSettings.ui.uriClick.
    /// </summary>
    public static void Click()
    {
        ScenarioUtils.PlaySound(Resources.Load<AudioClip>(AppSettings.instance.ui.uriClick));
    }
}
