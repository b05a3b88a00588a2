using System.IO;
using UnityEngine;

/// <summary>
/// The running platform and loading of settings assets from Resources.
/// </summary>
public static class MgUnityHelper
{
    /// <summary>
    /// The platform the app is built for; the editor (and this host) reads as unityeditor.
    /// </summary>
    public static MageAppPlatform platform
    {
        get
        {
#if UNITY_EDITOR
            return MageAppPlatform.unityeditor;
#elif UNITY_TVOS
            return MageAppPlatform.tvos;
#elif UNITY_IOS
            return MageAppPlatform.ios;
#elif UNITY_ANDROID
            return MageAppPlatform.android;
#elif UNITY_WSA
            return MageAppPlatform.wsa;
#else
            return MageAppPlatform.unityeditor;
#endif
        }
    }

    /// <summary>
    /// Loads Resources/&lt;subPath&gt;/&lt;assetName&gt;&lt;ext&gt; (ext is the file extension,
    /// e.g. ".asset"); throws FileNotFoundException when it is missing.
    /// </summary>
    public static T CreateFromResources<T>(string subPath, string assetName, string ext) where T : ScriptableObject
    {
        string path = string.IsNullOrEmpty(subPath) ? assetName : subPath.TrimEnd('/') + "/" + assetName;
        T asset = Resources.Load<T>(path);
        if (asset == null)
            throw new FileNotFoundException("MgUnityHelper: no " + typeof(T).Name + " at Resources/" + path + ext);
        return asset;
    }
}
