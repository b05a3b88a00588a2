/*
 * A project settings asset, loaded lazily from resources as a singleton, that holds a brand plus a
 * PrjPlatformSettings per platform and a default set. Readers use activePlatformSettings, which
 * looks up the current runtime platform's entry and passes _defaultSettings as the fallback.
 * PrjPlatformSettings keeps the store choice and the package and debug toggles in serialized
 * private fields, shown in the inspector through ordered properties. It also offers inspector
 * buttons, visible when cpDebug is on, that delete cross-promotion state files and cached bundles.
 * GetAssetNameToActivePlatform builds asset names specific to the current platform and store.
 */
using System;
using System.Collections.Generic;
using FullInspector;
using MTK.Services.CrossPromotion;
using UnityEngine;

// ReSharper disable once CheckNamespace
public class PrjSettings : BaseScriptableObject<FullSerializerSerializer>
{
  /// <summary>
  /// Also serves as the log tag in PrjPlatformSettings.DeleteFile.
  /// </summary>
  private const string assetName = "PrjSettings";
  private const string subPath = "Settings/";
  /// <summary>
  /// Cached after the first successful access of instance and reused afterwards.
  /// </summary>
  private static PrjSettings _instance;

  [InspectorHidePrimary]
  [SerializeField]
  [InspectorOrder(2.0)]
  private Dictionary<MageAppPlatform, PrjPlatformSettings> _platformSettings;

  [InspectorHidePrimary]
  [SerializeField]
  [InspectorOrder(1.0)]
  private MageAppBrand _brand = MageAppBrand.MAGE;

  /// <summary>
  /// The fallback handed to SafeGet when activePlatformSettings looks up the current platform.
  /// </summary>
  [InspectorHidePrimary]
  [SerializeField]
  [InspectorOrder(0.05)]
  [InspectorMargin(16)]
  private PrjPlatformSettings _defaultSettings = new PrjPlatformSettings();

  public static PrjSettings instance
  {
    get
    {
      try
      {
        // Loading is tried again on each access while _instance is still null.
        if (_instance == null)
        {
          _instance = MgUnityHelper.CreateFromResources<PrjSettings>(subPath, assetName, ".asset");
        }
      }
      catch
      {
        // Any exception during loading is swallowed and replaced by a new instance holding the
        // field defaults, such as brand MAGE and a fresh default settings set.
        _instance = CreateInstance<PrjSettings>();
      }
      return _instance;
    }
  }

  public static string GetAssetNameToActivePlatform(string assetName)
  {
    // Reading instance here loads the settings asset on first use.
    MageAppStore store = instance.activePlatformSettings.appStore;
    // Joins the given name, the platform string and the active store string with underscores, as
    // in name_platform_store.
    return $"{assetName}_{MgUnityHelper.platform.ConvertToString()}_{store.ConvertToString()}";
  }

  [ShowInInspector]
  [InspectorOrder(1.1)]
  public MageAppBrand brand
  {
    get
    {
      return _brand;
    }
    private set { _brand = value; }
  }

  [ShowInInspector]
  [NotSerialized]
  [InspectorOrder(1.2)]
  public MageAppPlatform activeRuntimePlatform
  {
    get
    {
      // Not serialized; it reflects MgUnityHelper.platform at the moment it is read.
      return MgUnityHelper.platform;
    }
  }

  [InspectorDivider]
  [ShowInInspector]
  [InspectorMargin(16)]
  [InspectorOrder(2.1)]
  [InspectorHeader("Platform dependency settings")]
  public PrjPlatformSettings activePlatformSettings
  {
    get
    {
      MageAppPlatform platform = MgUnityHelper.platform;
      return _platformSettings.SafeGet(platform, _defaultSettings);
    }
    private set
    {
      var platform = MgUnityHelper.platform;
      // The setter stores the value only under the current runtime platform, leaving other
      // platforms unchanged.
      _platformSettings.SafeSet(platform, value);
    }
  }

  /// <summary>
  /// The private backing fields are hidden in the inspector, so each option appears once through
  /// its property, ordered just after its field's order number.
  /// </summary>
  [Serializable]
  public class PrjPlatformSettings
  {
    [InspectorMargin(8)]
    [SerializeField]
    [InspectorOrder(3.1)]
    [InspectorHidePrimary]
    [InspectorHeader("Mage packages")]
    private bool _usingPush;

    [InspectorOrder(3.2)]
    [SerializeField]
    [InspectorHidePrimary]
    private bool _usingAds;

    [SerializeField]
    [InspectorOrder(6.1)]
    [InspectorHidePrimary]
    private bool _usingIAP;

    [InspectorHidePrimary]
    [InspectorOrder(6.5)]
    [SerializeField]
    private bool _usingGalleryScreenshot;

    [InspectorOrder(6.7)]
    [InspectorHidePrimary]
    [SerializeField]
    private bool _usingFBA;

    [InspectorHidePrimary]
    [InspectorOrder(6.8)]
    [SerializeField]
    private bool _usingFBDL;

    [InspectorHidePrimary]
    [SerializeField]
    [InspectorOrder(6.9)]
    private bool _usingYAP;

    [InspectorHidePrimary]
    [InspectorMargin(8)]
    [InspectorHeader("Debug settings")]
    [SerializeField]
    [InspectorOrder(20.1)]
    private bool _mageDebug;

    [InspectorHidePrimary]
    [InspectorOrder(20.2)]
    [SerializeField]
    private bool _iapDebug;

    [InspectorOrder(20.4)]
    [SerializeField]
    [InspectorHidePrimary]
    private bool _pushDebug;

    [InspectorHidePrimary]
    [SerializeField]
    [InspectorOrder(20.5)]
    private bool _fileStorageDebug;

    [InspectorHidePrimary]
    [SerializeField]
    [InspectorOrder(20.6)]
    private bool _tvDebug;

    [InspectorHidePrimary]
    [InspectorOrder(20.72)]
    [SerializeField]
    private bool _prefsDebug;

    [ShowInInspector]
    [InspectorName("CP Debug")]
    [InspectorTooltip("Test tools for cross promo")]
    [InspectorMargin(4)]
    [InspectorOrder(20.8)]
    public bool cpDebug;

    public PrjPlatformSettings ShallowCopy()
    {
      // MemberwiseClone copies each field's value into a new object, so changing a bool on the
      // copy leaves the original unchanged.
      return (PrjPlatformSettings)MemberwiseClone();
    }

    [InspectorHidePrimary]
    [SerializeField]
    [InspectorOrder(1.0)]
    private MageAppStore _appStore = MageAppStore.std;

    [ShowInInspector]
    [InspectorOrder(1.1)]
    public MageAppStore appStore
    {
      get
      {
        return _appStore;
      }
      set { _appStore = value; }
    }

    [InspectorOrder(3.11)]
    [ShowInInspector]
    public bool usingPush
    {
      get
      {
        return _usingPush;
      }
      private set { _usingPush = value; }
    }

    [InspectorTooltip("MAGE_ADS - On/off Ads")]
    [ShowInInspector]
    [InspectorOrder(3.21)]
    public bool usingAds
    {
      get
      {
        return _usingAds;
      }
      private set { _usingAds = value; }
    }

    [ShowInInspector]
    [InspectorHeader("3rd party packages")]
    [InspectorOrder(6.11)]
    [InspectorName("using IAP")]
    [InspectorMargin(8)]
    public bool usingIAP
    {
      get
      {
        return _usingIAP;
      }
      private set { _usingIAP = value; }
    }

    /// <summary>
    /// Play Maker, Anima 2d and Uni 2d default to true; the other package toggles start false.
    /// </summary>
    [SerializeField]
    [InspectorOrder(6.2)]
    [InspectorHidePrimary]
    private bool _usingPlayMaker = true;

    [ShowInInspector]
    [InspectorOrder(6.21)]
    [InspectorName("using Play Maker")]
    public bool usingPlayMaker
    {
      get
      {
        return _usingPlayMaker;
      }
      private set { _usingPlayMaker = value; }
    }

    [InspectorHidePrimary]
    [InspectorOrder(6.3)]
    [SerializeField]
    private bool _usingAnima2d = true;

    [ShowInInspector]
    [InspectorName("using Anima 2d")]
    [InspectorOrder(6.31)]
    public bool usingAnima2d
    {
      get
      {
        return _usingAnima2d;
      }
      private set { _usingAnima2d = value; }
    }

    [SerializeField]
    [InspectorOrder(6.4)]
    [InspectorHidePrimary]
    private bool _usingUni2d = true;

    [InspectorName("using Uni 2d")]
    [InspectorOrder(6.41)]
    [ShowInInspector]
    public bool usingUni2d
    {
      get
      {
        return _usingUni2d;
      }
      private set { _usingUni2d = value; }
    }

    [ShowInInspector]
    [InspectorOrder(6.51)]
    public bool usingGalleryScreenshot
    {
      get
      {
        return _usingGalleryScreenshot;
      }
      private set { _usingGalleryScreenshot = value; }
    }

    /// <summary>
    /// Only appStore, usingFBA, usingFBDL and usingYAM have public setters, so only they can be
    /// changed from other code; the remaining setters are private.
    /// </summary>
    [InspectorOrder(6.71)]
    [InspectorName("using FireBase Analytics")]
    [ShowInInspector]
    public bool usingFBA
    {
      get
      {
        return _usingFBA;
      }
      set { _usingFBA = value; }
    }

    [InspectorOrder(6.81)]
    [ShowInInspector]
    [InspectorName("using FireBase Dynamic Links")]
    public bool usingFBDL
    {
      get
      {
        return _usingFBDL;
      }
      set { _usingFBDL = value; }
    }

    [InspectorName("using AppMetrika")]
    [InspectorOrder(6.91)]
    [ShowInInspector]
    public bool usingYAM
    {
      // usingYAM is backed by the _usingYAP field.
      get
      {
        return _usingYAP;
      }
      set { _usingYAP = value; }
    }

    [InspectorOrder(20.11)]
    [ShowInInspector]
    [InspectorTooltip("MAGE_DEBUG - расширенный вывод сообщений в консоль")]
    public bool mageDebug
    {
      get
      {
        return _mageDebug;
      }
      private set { _mageDebug = value; }
    }

    [InspectorTooltip("MAGE_IAP_DEBUG - тестовый режим для проверки IAP")]
    [InspectorName("IAP Debug")]
    [ShowInInspector]
    [InspectorOrder(20.21)]
    public bool iapDebug
    {
      get
      {
        return _iapDebug;
      }
      private set { _iapDebug = value; }
    }

    [InspectorOrder(20.41)]
    [InspectorTooltip("MAGE_PUSH_DEBUG - тестовый режим для проверки push notification")]
    [ShowInInspector]
    public bool pushDebug
    {
      get
      {
        return _pushDebug;
      }
      private set { _pushDebug = value; }
    }

    [InspectorOrder(20.51)]
    [ShowInInspector]
    [InspectorTooltip("MAGE_FS_DEBUG - тестовый режим для проверки file starage")]
    public bool fileStorageDebug
    {
      get
      {
        return _fileStorageDebug;
      }
      private set { _fileStorageDebug = value; }
    }

    [InspectorTooltip("MAGE_TV_DEBUG - test mode for TV")]
    [InspectorName("TV Debug")]
    [InspectorOrder(20.61)]
    [ShowInInspector]
    public bool tvDebug
    {
      get
      {
        return _tvDebug;
      }
      private set { _tvDebug = value; }
    }

    [InspectorName("Prefs Debug")]
    [ShowInInspector]
    [InspectorTooltip("MAGE_PREFS_DEBUG - test mode for local prefs")]
    [InspectorOrder(20.73)]
    [InspectorMargin(4)]
    public bool prefsDebug
    {
      get
      {
        return _prefsDebug;
      }
      private set { _prefsDebug = value; }
    }

    [InspectorTooltip("Удалить загруженный с сервера файл")]
    [InspectorName("Delete appsidentifiersstate.json")]
    [InspectorButton]
    [InspectorShowIf("cpDebug")]
    [InspectorOrder(20.81)]
    public void DeleteAppsIdentifiersState()
    {
      // Deletes the file at AppsIdentifiersState.localUri through DeleteFile, which logs the
      // outcome instead of throwing.
      DeleteFile(AppsIdentifiersState.localUri);
    }

    [InspectorTooltip("Удалить загруженный с сервера файл для текущего стора")]
    [InspectorName("Delete crosspromostate.json")]
    [InspectorButton]
    [InspectorShowIf("cpDebug")]
    [InspectorOrder(20.82)]
    public void DeleteCrossPromoState()
    {
      // Removes the file at CrossPromoState.localUri the same way.
      DeleteFile(CrossPromoState.localUri);
    }

    [InspectorShowIf("cpDebug")]
    [InspectorOrder(20.83)]
    [InspectorButton]
    [InspectorName("Delete cp bundles")]
    [InspectorTooltip("Удалить загруженные с сервера бандлы для текущего стора")]
    public void DeleteCPBundles()
    {
      // Bundle removal is left entirely to CrossBundleManager.
      CrossBundleManager.DeleteCachedBundles();
    }

    private void DeleteFile(string path)
    {
      // The tag is the outer class's asset name, PrjSettings.
      var tag = assetName;
      try
      {
        // A missing file is only logged as info, and any exception from the check or the delete is
        // caught and logged with its message instead of propagating.
        if (System.IO.File.Exists(path))
        {
          System.IO.File.Delete(path);
          CrossLogger.LogInfoMsg(tag, "Deleted file at ", path, ".");
        }
        else
        {
          CrossLogger.LogInfoMsg(tag, "No file to delete at ", path, ".");
        }
      }
      catch (Exception ex)
      {
        CrossLogger.LogErrorMsg(tag, "Failed to delete file:", ex.Message, ". Path = ", path, ".");
      }
    }
  }
}
