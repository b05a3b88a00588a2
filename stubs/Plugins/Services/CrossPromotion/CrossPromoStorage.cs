// Stand-in for the cross-promotion service: where it caches its downloads on the device.
using System.IO;
using UnityEngine;

namespace MTK.Services.CrossPromotion
{
    /// <summary>The app identifiers the service downloads.</summary>
    public static class AppsIdentifiersState
    {
        public static string localUri
        {
            get { return Path.Combine(Application.persistentDataPath, "appsidentifiersstate.json"); }
        }
    }

    /// <summary>The promo state the service downloads for the current store.</summary>
    public static class CrossPromoState
    {
        public static string localUri
        {
            get { return Path.Combine(Application.persistentDataPath, "crosspromostate.json"); }
        }
    }

    /// <summary>The promo asset bundles the service downloads.</summary>
    public static class CrossBundleManager
    {
        public static string cacheFolder
        {
            get { return Path.Combine(Application.persistentDataPath, "CrossBundles"); }
        }

        /// <summary>Deletes the cache folder with all bundles in it, if there is one.</summary>
        public static void DeleteCachedBundles()
        {
            if (Directory.Exists(cacheFolder))
            {
                Directory.Delete(cacheFolder, true);
                CrossLogger.LogInfoMsg("CrossBundleManager", "Deleted cached bundles at ", cacheFolder, ".");
            }
        }
    }
}
