/*
 * Holds the application's configuration as one ScriptableObject singleton, loaded lazily from
 * Resources and edited through FullInspector attributes that control category, order and
 * visibility. Settings are grouped into nested serializable classes: app identity, scenes, push,
 * analytics, file storage, Firebase, IAP, cross promotion, UI and effects. Many per-application
 * values live in dictionaries keyed by MageAppType, and their properties read and write the entry
 * for the active app type stored in AppInformation, so changing that type changes what every such
 * property returns. The promo log options read AppSettings.instance themselves, so evaluating them
 * loads the singleton if it is not loaded yet.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using FullInspector;
using UnityEngine;
using UnityEngine.SceneManagement;
using MTK.FileStorage;
using Mage.Effects;
using MTK.Services.CrossPromotion;
/// <summary>
/// Класс с настройками приложения:
/// 1) App name Bundle versions
/// </summary>
public class AppSettings : BaseScriptableObject<FullSerializerSerializer>
{
    public AppSettings()
    {
    }
    #region Path & Platform
    /// <summary>
    /// Kept as a constant beside the other path pieces; the loader below builds its path from
    /// subPath and assetFullName instead.
    /// </summary>
    private const string appConfigFolderPath = "Assets/AppConfig/";
    /// <summary>
    /// Asks PrjSettings for the platform-specific name with an empty base, so the result depends
    /// only on what that helper adds for the active platform.
    /// </summary>
    private static string assetNameSuffix
    {
        get {
            return PrjSettings.GetAssetNameToActivePlatform(string.Empty);
        }
    }

    private const string assetName = "AppSettings";

    /// <summary>
    /// Platform-specific asset name built by PrjSettings from the base name "AppSettings"; the
    /// instance getter passes it to the resource loader.
    /// </summary>
    public static string assetFullName
    {
        get {
            return PrjSettings.GetAssetNameToActivePlatform(assetName);
        }
    }

    private const string subPath = "Settings/";

    /// <summary>
    /// App Bundle version mask like "4.0.6.2"
    /// </summary>
    private const string bundleVersionPattern = @"^([\d\.]+)$";

    /// <summary>
    /// Instance of Scriptable Object with AppSettings as Singleton.
    /// </summary>
    public static AppSettings instance
    {
        get
        {
            try
            {
                // Loading is attempted only while the cached reference is null, so a loader that
                // returns null without throwing is retried on the next access.
                if(_instance == null)
                {
                    _instance = MgUnityHelper.CreateFromResources<AppSettings>(subPath, assetFullName, ".asset");
                }

            }
            catch
            {
                // Any exception from the loader leaves the app with a fresh, unsaved instance
                // whose fields keep their declared defaults (nested setting objects may be null),
                // and because it is cached no further load is attempted.
                _instance = ScriptableObject.CreateInstance<AppSettings>();
            }

            return _instance;
        }
    }

    private static AppSettings _instance;

    /// <summary>
    /// Wrapper-accessor for active platform of runtime.
    /// </summary>
    [ShowInInspector]
    [InspectorOrder(100d)]
    [InspectorHeader("Active Runtime Platform")]
    [InspectorCategory("App Info"), InspectorCategory("Services")]
    [NotSerialized]
    [InspectorMargin(12)]
    [InspectorDivider]
    public MageAppPlatform activePlatform
    {
        get {
            return MgUnityHelper.platform;
        }
    }

    [Obsolete("use field: scene")]
    [InspectorHidePrimary]
    public SceneSettings Scene {
        get {
            return scene;
        }
    }

    /// <summary>
    /// Declared here but not read anywhere in this class.
    /// </summary>
    private PrjSettings.PrjPlatformSettings _prjActivePlatformSettings;
    #endregion Path & Platform

    #region AppInfo

    [InspectorMargin(16)]
    [ShowInInspector]
    [InspectorHeader("Параметры Application")]
    [InspectorCategory("App Info")]
    [InspectorOrder(1d)]
    public AppInformation appInfo;

    [Serializable]
    public class AppInformation
    {
        /// <summary>
        /// Product name, for example "Secret Mr. X Detector Free".
        /// </summary>
        [InspectorOrder(1.1), InspectorHidePrimary, SerializeField]
        private Dictionary<MageAppType, string> _productNames;

        [ShowInInspector, InspectorOrder(1.1)]
        public string companyName
        {
            get {
                return "BrideTia Ltd.";
            }
        }
        [ShowInInspector, InspectorOrder(1.11)]
        public string productName
        {
            get {
                if(_productNames == null)
                {
                    _productNames = new Dictionary<MageAppType, string>();
                }
                // Reads the active type's entry with "dummy" as the default argument to SafeGet.
                return _productNames.SafeGet(_activeAppType, "dummy");
            }
            set {
                if(_productNames == null)
                {
                    _productNames = new Dictionary<MageAppType, string>();
                }
                _productNames.SafeSet(_activeAppType, value);
            }
        }

        /// <summary>
        /// Параметр активного приложения.
        /// </summary>
        [InspectorMargin(12)]
        [ShowInInspector]
        [InspectorOrder(1.21)]
        public MageAppType activeAppType
        {
            get {
                return _activeAppType;
            }
            private set {
                _activeAppType = value;
            }
        }

        [InspectorOrder(1.2), InspectorHidePrimary, SerializeField]
        private MageAppType _activeAppType = MageAppType.paid;

        /// <summary>
        /// Bundle Version of active application.
        /// </summary>
        [InspectorOrder(1.3), InspectorHidePrimary, SerializeField]
        private Dictionary<MageAppType, string> _bundleVersions;

        [ShowInInspector, InspectorOrder(1.31)]
        public string bundleVersion
        {
            get {
                if(_bundleVersions == null)
                {
                    _bundleVersions = new Dictionary<MageAppType, string>();
                }
                return _bundleVersions.SafeGet(_activeAppType, "1.0.0.0");
            }
            private set {
                if(_bundleVersions == null)
                {
                    _bundleVersions = new Dictionary<MageAppType, string>();
                }
                Version version = GetVersion( value );
                string ver = version.Major.ToString() + "." + version.Minor.ToString() + "." + version.Build.ToString() + "." + version.Revision.ToString();
                _bundleVersions.SafeSet(_activeAppType, ver);
            }
        }
        /// <summary>
        /// Обновление строки версии приложения.
        /// </summary>
        /// <param name="newVersion">New version string value.</param>
        /// <param name="updatePlayerSetings">Update Unity player settings or not!</param>
        public void UpdateBuildVersion(string newVersion, bool updatePlayerSetings = true)
        {
            bundleVersion = newVersion;
        }

        /// <summary>
        /// Wrapper accessor for asset Bundle Code of active application.
        /// </summary>
        public int assetBundleCode
        {
            get {
                if(_bundleVersions == null)
                {
                    _bundleVersions = new Dictionary<MageAppType, string>();
                }
                Version version = GetVersion( _bundleVersions.SafeGet(_activeAppType,"1.0.0.0") );
                return MgCommonUtils.GetAssetBundleCode( version );
            }
        }

        /// <summary>
        /// Single point where version strings are parsed, shared by the bundleVersion setter and
        /// assetBundleCode.
        /// </summary>
        private Version GetVersion(string ver)
        {
            return MgCommonUtils.GetAppVersion(ver);
        }

        /// <summary>
        /// Wraps MgCommonUtils.GetAppBundleCode; assetBundleCode uses GetAssetBundleCode instead.
        /// </summary>
        private int GetBundleCode(Version version)
        {
            return MgCommonUtils.GetAppBundleCode( version );
        }

        [InspectorOrder(2.1), InspectorHidePrimary]
        [SerializeField]
        private bool _prerenderedIcon = true;

        [InspectorOrder(2.11)]
        [ShowInInspector]
        [InspectorDivider]
        [InspectorMargin(12)]
        public bool prerenderedIcon
        {
            get {
                return _prerenderedIcon;
            }
            private set {
                _prerenderedIcon = value;
            }
        }

        /// <summary>
        /// Короткий идентификатор (состоит из заглавных букв и цифр) для каждого приложения.
        /// Каждый владелец создаёт под него свои короткие ID.
        /// </summary>
        [InspectorOrder(2.3), InspectorHidePrimary]
        [SerializeField]
        private Dictionary<MageAppType, string> _shortBundleIds;

        /// <summary>
        /// Replaces the whole map with three placeholder entries, "dummy" plus each type's
        /// ConvertToString text, so all three indexer lookups below succeed.
        /// </summary>
        private void __InitShortBundlesId()
        {
            _shortBundleIds = new Dictionary<MageAppType, string>
            {
                {MageAppType.freemium, "dummy" + MageAppType.freemium.ConvertToString()},
                {MageAppType.paid, "dummy" + MageAppType.paid.ConvertToString()},
                {MageAppType.free, "dummy" + MageAppType.free.ConvertToString()}
            };
        }

        [InspectorOrder(2.31), InspectorDivider]
        [InspectorMargin(8)]
        [ShowInInspector]
        public string shortBundleId
        {
            get {
                return _shortBundleIds[_activeAppType];
            }
            private set {
                _shortBundleIds[_activeAppType] = value;
            }
        }

        /// <summary>
        /// Префикс обратного доменного имени у всех приложений.
        /// </summary>
        [InspectorOrder(2.35), InspectorHidePrimary, SerializeField]
        private Dictionary<MageAppType, string> _prefixBundleId;

        [InspectorOrder(2.36)]
        [ShowInInspector]
        public string prefixBundleId
        {
            get {
                return _prefixBundleId[activeAppType];
            }
            private set {
                _prefixBundleId[activeAppType] = value;
            }
        }

        /// <summary>
        /// Reads the prefix for an explicit app type regardless of the active one;
        /// GetBundleIdentifier builds on it.
        /// </summary>
        public string GetPrefixBundleId(MageAppType appType)
        {
            return _prefixBundleId[appType];
        }

        /// <summary>
        /// Same lookup as prefixBundleId but lower-cased with the invariant culture, so the result
        /// does not depend on the device locale.
        /// </summary>
        public string GetLowerInvariantPrefixBundleId()
        {
            return _prefixBundleId[activeAppType].ToLowerInvariant();
        }

        /// <summary>
        /// Bundle Identifier для текущего приложения = prefixBundleId + shortBundleId.
        /// </summary>
        [InspectorOrder(2.4)]
        [ShowInInspector]
        [NotSerialized]
        [InspectorHeader("Application Bundle Identifier:")]
        [InspectorIndent]
        [InspectorTooltip("!C BundleIdentifier = prefixBundleId + shortBundleId")]
        [InspectorDivider]
        [InspectorMargin(12)]
        public string bundleIdentifier
        {
            get {
                string retStr = shortBundleId;
                retStr = string.IsNullOrEmpty( retStr ) ?  prefixBundleId + ".*" : prefixBundleId + "." + retStr;
                return retStr;
            }
        }

        [InspectorOrder(2.425)]
        [ShowInInspector]
        [NotSerialized]
        [InspectorHeader("Application tag")]
        [InspectorIndent]
        public string appTag
        {
            get {
                return _appTag;
            }
            private set {
                _appTag = value;
            }
        }

        public void UpdateAppTag(string tag)
        {
            if(string.IsNullOrEmpty(tag)) return;
            if(!string.IsNullOrEmpty(_appTag)) return;
            _appTag = tag;
        }

        [InspectorOrder(2.42), InspectorHidePrimary, SerializeField]
        private string _appTag;


        /// <summary>
        /// Variant of bundleIdentifier for any app type. It tolerates a missing short-id map or key
        /// by falling back to the ".*" form, but the prefix lookup still requires an entry for that
        /// type.
        /// </summary>
        public string GetBundleIdentifier(MageAppType appType)
        {
            if(_shortBundleIds == null) return GetPrefixBundleId(appType) + ".*";
            string shortBundleId = _shortBundleIds.SafeGet(appType, string.Empty);
            if(!string.IsNullOrEmpty(shortBundleId))
                return GetPrefixBundleId(appType)+ "." + shortBundleId;
            return GetPrefixBundleId(appType) + ".*";
        }

        [InspectorOrder(3.1), InspectorHidePrimary, SerializeField]
        private Dictionary<MageAppType, string> _appIds;

        [InspectorMargin(12)]
        [ShowInInspector]
        [InspectorOrder(3.11)]
        [InspectorDivider]
        [InspectorHeader("Application ID:")]
        [InspectorIndent]
        [InspectorTooltip("App ID приложения используется при поиске в AppStore, etc.")]
        public string appId
        {
            get {
                return bundleIdentifier;
            }
            private set {
            }
        }

        /// <summary>
        /// Reuses appId, so the URL scheme equals the bundle identifier.
        /// </summary>
        public string appUrlScheme
        {
            get {
                return appId;
            }
        }

        /// <summary>
        /// Cached on first read from the active type; later changes to activeAppType are not
        /// reflected in this string.
        /// </summary>
        private string _activeAppTypeStr;
        public string activeAppTypeStr
        {
            get {
                if(_activeAppTypeStr == null) _activeAppTypeStr = _activeAppType.ConvertToString();
                return _activeAppTypeStr;
            }
        }

        /// <summary>
        /// В случае если проект использует модель Full-Lite будет выставлен в true.(по умолчанию true)
        /// </summary>
        [InspectorMargin(12)]
        [ShowInInspector]
        [InspectorOrder(3.16)]
        [InspectorDivider]
        [InspectorIndent]
        [InspectorName("Using Lite-Full Model")]
        public bool usingLiteFullModel
        {
            get {
                return _usingLiteFullModel;
            }
            private set {
                _usingLiteFullModel = value;
            }
        }

        /// <summary>
        /// Определение основной модели работы приложения с UI, IAP, etc.
        /// </summary>
        [InspectorOrder(3.15), InspectorHidePrimary, SerializeField]
        private bool _usingLiteFullModel = true;

        [InspectorOrder(3.17), InspectorHidePrimary, SerializeField]
        private bool _trackFullVersion;

        [InspectorOrder(3.18)]
        [ShowInInspector]
        [InspectorHeader("Отслеживать наличие полной врсии на устройстве")]
        [InspectorShowIf("usingLiteFullModel")]
        [InspectorIndent]
        [InspectorMargin(12)]
        public bool trackFullVersion
        {
            get {
                return  _trackFullVersion && _usingLiteFullModel && (_activeAppType != MageAppType.paid);
            }
            private set {
                // The mask is applied before storing, so setting true while the active type is
                // paid stores false and the flag stays off after switching to another type.
                _trackFullVersion = (value && _usingLiteFullModel && (_activeAppType != MageAppType.paid));
            }
        }

        /// <summary>
        /// Bundle Identifier полного приложения (если оно есть) 
        /// </summary>
        [InspectorOrder(3.2)]
        [ShowInInspector]
        [InspectorComment(CommentType.Warning, "App ID полной версии приложения!")]
        [InspectorShowIf("usingLiteFullModel")]
        [InspectorIndent]
        [InspectorMargin(12)]
        [InspectorTooltip("Используется в Lite версии: GetFullVersion, etc.!")]
        public string fullVersionAppId
        {
            get {
                if(!usingLiteFullModel && activeAppType == MageAppType.freemium) return GetBundleIdentifier(MageAppType.freemium);
                return GetBundleIdentifier(MageAppType.paid);
            }
            private set {
            }
        }

        /// <summary>
        /// Bundle Identifier лайт версии приложения (если оно есть) 
        /// </summary>
        [InspectorOrder(3.21)]
        [InspectorComment(CommentType.Warning, "App ID лайт версии приложения!")]
        [InspectorShowIf("usingLiteFullModel")]
        [InspectorMargin(12)]
        [ShowInInspector]
        [InspectorIndent]
        public string liteVersionAppId
        {
            get {
                if(activeAppType == MageAppType.freemium) return GetBundleIdentifier(MageAppType.freemium);
                return GetBundleIdentifier(MageAppType.free);
            }
            private set {
            }
        }

        /// <summary>
        /// Always uses the paid identifier and does not follow the freemium rule of
        /// fullVersionAppId.
        /// </summary>
        public string GetFullVersionUri()
        {
            string strFAppId = GetBundleIdentifier(MageAppType.paid);
            return MgCommonUtils.GetAppStoreUriWithoutRef(strFAppId);
        }

        [NotSerialized]
        public string fullVersionAppUrlScheme
        {
            get {
                if(string.IsNullOrEmpty(_fullVersionAppUrlScheme))
                {
                    _fullVersionAppUrlScheme = fullVersionAppId;
                }
                return _fullVersionAppUrlScheme;
            }
        }
        [NonSerialized]
        private string _fullVersionAppUrlScheme = string.Empty;

        public string GetFullVersionAppUrl()
        {
            return fullVersionAppUrlScheme;
        }

        /// <summary>
        /// Short-id counterpart of fullVersionAppId, using the same freemium rule; the map is
        /// filled with placeholders first if it is null.
        /// </summary>
        public string fullVersionShortBundleId
        {
            get {
                if(_shortBundleIds == null) __InitShortBundlesId();
                // Without the lite-full model a freemium app reports its own short id as the full
                // version; all other cases use the paid id.
                return ((!_usingLiteFullModel && _activeAppType == MageAppType.freemium) ? _shortBundleIds[MageAppType.freemium] : _shortBundleIds[MageAppType.paid]);
            }
        }

        /// <summary>
        /// Short id of the free build, initialising the map with placeholders if it is absent.
        /// </summary>
        public string liteVersionShortBundleId
        {
            get {
                if(_shortBundleIds == null) __InitShortBundlesId();
                return _shortBundleIds[MageAppType.free];
            }
        }

        /// <summary>
        /// Same null-guarded lookup for any type; it still throws if a loaded map lacks the
        /// requested key.
        /// </summary>
        private string GetShortBundleId(MageAppType appType)
        {
            if(_shortBundleIds == null) __InitShortBundlesId();
            return _shortBundleIds[appType];
        }

        /// <summary>
        /// Returns true if the id matches the short id of any of the three app types, checked free,
        /// then freemium, then paid. Each lookup uses the indexer, so a loaded map must contain all
        /// three keys.
        /// </summary>
        public bool IsCurrentAppProduct(string shortBundleId)
        {
            if(_shortBundleIds == null) __InitShortBundlesId();
            string tmpBundleId = _shortBundleIds[MageAppType.free];
            if(tmpBundleId == shortBundleId) return true;

            tmpBundleId = _shortBundleIds[MageAppType.freemium];
            if(tmpBundleId == shortBundleId) return true;

            tmpBundleId = _shortBundleIds[MageAppType.paid];
            if(tmpBundleId == shortBundleId) return true;

            return false;
        }
        /// <summary>
        /// Android project number from the Google cloud service.
        /// </summary>
        [ShowInInspector]
        [InspectorOrder(7.1)]
        [InspectorShowIf("isAndroid")]
        [InspectorDisabled]
        [InspectorDivider]
        [InspectorMargin(12)]
        [InspectorTooltip("Project number from the Google cloud service")]
        public string googleProjectNumber
        {
            get {
                return _googleProjectNumber[_activeAppType];
            }
            private set {
                _googleProjectNumber[_activeAppType] = value;
            }
        }

        [InspectorHidePrimary, SerializeField]
        private Dictionary<MageAppType, string> _googleProjectNumber;

        [NotSerialized]
        public bool isAndroid
        {
            // Returns a constant true, so the InspectorShowIf("isAndroid") conditions always show
            // the Android fields.
            get {
                return true;
            }
        }

        /// <summary>
        ///Android License Key public key from the Android developer portal.
        /// </summary>
        [ShowInInspector]
        [InspectorShowIf("isAndroid")]
        [InspectorTooltip("public key from the Android developer portal")]
        [InspectorOrder(7.2)]
        [InspectorDisabled]
        public string googlePublicKey
        {
            get {
                return _googlePublicKey[_activeAppType];
            }
            private set {
                _googlePublicKey[_activeAppType] = value;
            }
        }
        [InspectorHidePrimary, SerializeField]
        private Dictionary<MageAppType, string> _googlePublicKey;

        [InspectorOrder(7.5)]
        [InspectorShowIf("isAndroid")]
        [InspectorMargin(10)]
        [InspectorHeader("APK Expansion")]
        [ShowInInspector]
        public bool splitBinary
        {
            get {
                if(_splitBinary == null)
                {
                    _splitBinary = MgUnityExtension.DefValueForEnumKey(new Dictionary<MageAppType, bool>(), false, false);
                }
                return _splitBinary.SafeGet(_activeAppType, false);
            }
            private set {
                if(_splitBinary == null)
                {
                    _splitBinary = MgUnityExtension.DefValueForEnumKey(new Dictionary<MageAppType, bool>(), false, false);
                }
                _splitBinary.SafeSet(_activeAppType, value);
            }
        }
        [InspectorHidePrimary, SerializeField]
        private Dictionary<MageAppType, bool> _splitBinary;
    }
    #endregion AppInfo

    #region SceneSettings

    /// <summary>
    /// Shown under the "Scene" category with inspector order 50.
    /// </summary>
    [InspectorOrder(50d)]
    [InspectorCategory("Scene")]
    [InspectorMargin(20)][InspectorTooltip("Параметры конфигурации сцен")]
    [InspectorHeader("Конфигурация сцен")]
    [ShowInInspector]
    [InspectorDivider]
    public SceneSettings scene;

    [Serializable]
    public class SceneSettings
    {
        [InspectorHidePrimary][SerializeField]
        private int _mainIndex = 1;
        [InspectorHidePrimary][SerializeField]
        private int _bannerIndex = -1;

        [ShowInInspector]
        public int logoIndex {
            // Fixed at 0 and has no backing field.
            get {
                return 0;
            }
        }

        [ShowInInspector]
        public int mainIndex {
            get { return _mainIndex; }
            set { _mainIndex = value; }
        }

        [InspectorMargin(16)][ShowInInspector]
        [InspectorHeader("It is index for scene with banner to Push-Cross Service")]
        public int bannerIndex {
            get { return _bannerIndex; }
            // Assignments are discarded.
            private set {  }
        }
    }
    #endregion SceneSettings

    #region PNSSettings
    [InspectorOrder(10d)]
    [InspectorCategory("Services")]
    [InspectorMargin(20)]
    [InspectorName("PNSList")]
    [InspectorHeader("Push Notification Service")]
    [ShowInInspector]
    public Dictionary<MageAppType, PNSSettings> pnsList
    {
        get {
            return _pnsList;
        }
        private set {
            _pnsList = value;
        }
    }

    [SerializeField][InspectorHidePrimary]
    private Dictionary<MageAppType,PNSSettings> _pnsList;

    [System.Serializable]
    public class PNSSettings
    {
        [InspectorHidePrimary]
        public bool enabled {
            // The value is computed at each read from SysUtilsProxy and is not stored, so it can
            // change between devices with the same asset.
            get {
                // for TV avalon or low android API
                if(SysUtilsProxy.isTV || SysUtilsProxy.apiLevel < 16) return false;
                return true;
            }
        }

        [InspectorMargin(2)]
        [InspectorRange(0, 10, float.NaN)]
        [InspectorHeader("Время ожидания Push инициализации (в сек.)")]
        public float timeWaitPushInit;

        [InspectorMargin(1)][InspectorDisabled]
        public string oneSignalAppId;
    }
    #endregion PNSSettings

    #region AppMetrika
    [InspectorOrder(30d)]
    [InspectorCategory("Services")]
    [InspectorMargin(20)]
    [InspectorHeader("AppMetrika")]
    [ShowInInspector]
    public AppMetrikaSettings appMetrikaSettings;

    [Serializable]
    public class AppMetrikaSettings
    {
        [InspectorOrder(1d)]
        [InspectorComment(CommentType.None, "Application KEY")]
        public string key = string.Empty;
    }
    #endregion AppMetrika

    #region FileStorageSettings
    [InspectorOrder(40d)]
    [InspectorCategory("Services")]
    [InspectorMargin(20)]
    [InspectorHeader("File storage services")]
    [ShowInInspector]
    public FileStorageSettings FileStorage;

    [System.Serializable]
    public class FileStorageSettings
    {
        [ShowInInspector]
        [InspectorComment(CommentType.None, "Выбор сервиса хранения файлов по умолчанию")]
        public MageAppStorageServices defaultStorage = MageAppStorageServices.OVH;
        [ShowInInspector]
        [InspectorComment(CommentType.None, "Выбор сервиса хранения файлов оболочки")]
        public MageAppStorageServices StorageForShell = MageAppStorageServices.OVH;
        [ShowInInspector]
        [InspectorComment(CommentType.None, "Выбор сервиса хранения файлов для звуков")]
        public MageAppStorageServices StorageForAudioLoader = MageAppStorageServices.OVH;
        [ShowInInspector]
        [InspectorComment(CommentType.None, "Выбор сервиса хранения файлов для Cross promotion")]
        public MageAppStorageServices StorageForCrossPromo = MageAppStorageServices.OVH;
    }
    #endregion FileStorageSettings

    #region FireBaseSettings
    [InspectorOrder(20d)]
    [InspectorCategory("Services")]
    [InspectorMargin(20)]
    [InspectorHeader("FireBase")]
    [ShowInInspector]
    public FireBaseSettings fireBaseSettings;

    [System.Serializable]
    public class FireBaseSettings
    {
        [InspectorOrder(1d)]
        [InspectorComment(CommentType.None, "Домен для DynamicLinks")]
        public string dynamicLinksDomain = string.Empty;
        [InspectorOrder(2d)]
        [InspectorComment(CommentType.None, "ProviderToken для DynamicLinks")]
        public string ProviderToken = string.Empty;
    }
    #endregion FireBaseSettings

    #region IAPSettings
    [InspectorOrder(1d)]
    [InspectorCategory("Services")]
    [InspectorMargin(20)]
    [InspectorName("IAP")]
    [InspectorHeader("IAP: in-app purchases")]
    [ShowInInspector]
    public IAPSettings iap;

    [System.Serializable]
    public class IAPSettings
    {
        //—— IAP
        /// <summary>
        /// Включение отсылки PM Event-ов: Self, (to App Game Object), to GameObject
        /// </summary>
        [InspectorOrder(2.1)]
        [InspectorName("Broadcast PlayMaker Events")]
        public bool broadcastPMEvents = true;

        [InspectorOrder(3)]
        [InspectorHidePrimary]
        [SerializeField]
        private Dictionary<MageAppUILang, string> _uriPrefabs;
        [InspectorOrder(3.1)]
        [InspectorShowIf("enabled")]
        [ShowInInspector]
        public Dictionary<MageAppUILang, string> uriPrefabs {
            get {
                return _uriPrefabs;
            }
            private set {
                _uriPrefabs = value;
            }
        }

        [InspectorOrder(3.05)]
        [InspectorHidePrimary]
        [SerializeField]
        private Dictionary<MageAppUILang, string> _uriGfVPrefabs;
        [InspectorOrder(3.15)]
        [InspectorHideIf("enabled")]
        [ShowInInspector]
        public Dictionary<MageAppUILang, string> getFullVersionUriPrefabs {
            get {
                return _uriGfVPrefabs;
            }
            private set {
                _uriGfVPrefabs = value;
            }
        }

        [InspectorOrder(1d)]
        public bool enabled;
        [InspectorOrder(2)]
        [InspectorName("UIView Mode")]
        [InspectorShowIf("enabled")]
        public MageAppUIViewMode uiViewMode = MageAppUIViewMode.InAppView;
        [InspectorOrder(2.05)]
        [InspectorHideIf("enabled")]
        public MageAppUIViewMode getFullVersionViewMode = MageAppUIViewMode.BuyFullVersionView;

        [InspectorOrder(4.1)]
        [InspectorTooltip("Задержка перед закрытием UIView InApp/GetFullVersion для создания эффектов")]
        [InspectorRange(0.2f, 2.5f, float.NaN)]
        public float timeWaitBeforeClose = 0.2f;
    }
    #endregion #region IAPSettings

    #region PromoSettings
    [InspectorOrder(50d)]
    [InspectorCategory("Services")]
    [InspectorMargin(20)]
    [InspectorName("Promo")]
    [InspectorHeader("Cross promotion")]
    [ShowInInspector]
    public PromoSettings promo;

    [Serializable]
    public class PromoSettings
    {
        /// <summary>
        /// Settings for promo icons.
        /// </summary>
        [ShowInInspector]
        [InspectorOrder(1.4)]
        [InspectorCollapsedFoldout]
        [InspectorMargin(20)]
        [InspectorComment(CommentType.None, "Настройки поведения иконки по умолчанию.")]
        public PromoIconSettings iconSettings;

        /// <summary>
        /// Settings for promo banner.
        /// </summary>
        [InspectorOrder(1.5)]
        [InspectorCollapsedFoldout]
        [InspectorMargin(20)]
        [ShowInInspector]
        [InspectorComment(CommentType.None, "Настройки поведения баннера.")]
        public PromoBannerSettings bannerSettings;

        /// <summary>
        /// TRUE = отсылка аналитики вкл., FALSE = отсылка аналитики выкл.
        /// </summary>
        [ShowInInspector]
        [InspectorOrder(1.51)]
        [InspectorComment(CommentType.None, "Включить отправку аналитики при работе в редакторе.")]
        [InspectorMargin(5)]
        public bool sendAnalyticsInEditor;

        /// <summary>
        /// TRUE = отладочные логи вкл., FALSE = отладочные логи выкл.
        /// </summary>
        [ShowInInspector]
        [InspectorOrder(1.6)]
        [InspectorComment(CommentType.None, "Вывод в консольку сообщений о процессе работы со встречкой.")]
        [InspectorMargin(5)]
        public bool logMessages;

        [InspectorOrder(1.61)]
        [InspectorShowIf("logMessages")]
        [InspectorComment(CommentType.None, "Вывод сообщений о работе с конфигурационным файлом appsidentifiersstate.")]
        public LogOptions appIdentifiersStateLog; 
        [InspectorOrder(1.62)]
        [InspectorShowIf("logMessages")]
        [InspectorComment(CommentType.None, "Вывод сообщений о работе с конфигурационным файлом crosspromostate. Processing - загрузка и использование, analytics - сообщения аналитики.")]
        public ProcessingAndAnalyticsLog crossPromoStateLog;
        [InspectorOrder(1.63)]
        [InspectorShowIf("logMessages")]
        [InspectorComment(CommentType.None, "Вывод сообщений о работе с иконками и баннерами. Processing - использование, analytics - сообщения аналитики.")]
        public PromoUsageLog promoUsageLog;
        [InspectorOrder(1.636)]
        [InspectorShowIf("logMessages")]
        [InspectorComment(CommentType.None, "Вывод сообщений о работе с баннером после покупки. Processing - использование, analytics - сообщения аналитики.")]
        public ProcessingAndAnalyticsLog inappBannerUsageLog;

        [InspectorOrder(1.64)]
        [InspectorShowIf("logMessages")]
        [InspectorComment(CommentType.None, "Загрузка бандлов встречки. Processing - загрузка и использование, analytics - сообщения аналитики.")]
        public ProcessingAndAnalyticsLog loadingBundlesLog;

        /// <summary>
        /// Время ожидания в секундах перед загрузкой новых бандлов.
        /// </summary>
        [ShowInInspector]
        [InspectorOrder(0.2)]
        [InspectorComment(CommentType.None, "(сек) Время ожидания перед загрузкой бандлов нового языка.")]
        [InspectorMargin(5)]
        [SerializeField]
        public int loadNewLangDelay = 60;

        /// <summary>
        /// Время ожидания в секундах перед выгрузкой неиспользуемых бандлов.
        /// </summary>
        [ShowInInspector]
        [InspectorOrder(0.3)]
        [InspectorComment(CommentType.None, "(сек) Время ожидания перед удалением неиспользуемых бандлов.")]
        [InspectorMargin(5)]
        [SerializeField]
        public int unloadUnusedPromoDelay = 120;

        /// <summary>
        /// In this position created stock container.
        /// </summary>
        [ShowInInspector]
        [InspectorOrder(0.1)]
        [InspectorComment(CommentType.None, "Позиция контейнера, в котором хранится встречка. В эту же позицию встречка выгружается по умолчанию.")]
        [InspectorMargin(5)]
        public Vector3 containerPosition = new Vector3(-10000, -10000, 10000f);

        [Serializable]
        public class PromoIconSettings
        {
            /// <summary>
            /// Type of icon in scene
            /// </summary>
            [ShowInInspector]
            [InspectorComment(CommentType.None, "Характер движения иконок по сцене.")]
            [InspectorMargin(5)]
            public IconMovementType movementType;

            /// <summary>
            /// Default animation settings for promo icon.
            /// </summary>
            [ShowInInspector]
            [InspectorCollapsedFoldout]
            [InspectorComment(CommentType.None, "Настройки анимации префаба по умолчанию.")]
            [InspectorMargin(20)]
            public PromoPrefabAnimationSettings animation;

            /// <summary>
            /// Touch effect parameters for promo icon.
            /// </summary>
            [ShowInInspector]
            [InspectorCollapsedFoldout]
            [InspectorComment(CommentType.None, "Параметры эффекта нажатия на иконку.")]
            [InspectorMargin(20)]
            public TouchEffectParameters touchEffect;

            [InspectorMargin(5)]
            [InspectorComment(CommentType.None, "Создавать копии иконок во включенном состоянии.")]
            [ShowInInspector]
            public bool autoEnable = true;
            [ShowInInspector]
            [InspectorComment(CommentType.None, "Автоматически запускать анимацию при создании иконки.")]
            [InspectorMargin(5)]
            public bool autoRunAnimation = true;
        }

        [Serializable]
        public class PromoBannerSettings
        {
            [ShowInInspector]
            [InspectorOrder(0.1)]
            [InspectorComment(CommentType.None, "Путь к баннеру по умолчанию в Resources.")]
            public string uriDefaultBanner
            {
                get {
                    return "UI/cp_default_banner";
                }
            }
            /// <summary>
            /// Default animation settings for promo icon.
            /// </summary>
            [ShowInInspector]
            [InspectorCollapsedFoldout]
            [InspectorComment(CommentType.None, "Настройки анимации баннера.")]
            [InspectorMargin(20)]
            public PromoPrefabAnimationSettings animation;

            /// <summary>
            /// Параметры эффекта нажатия на кнопку перехода в аппстор/офф.сайт.
            /// </summary>
            [InspectorCollapsedFoldout]
            [InspectorComment(CommentType.None, "Параметры эффекта нажатия на кнопку перехода.")]
            [ShowInInspector]
            [InspectorMargin(20)]
            public TouchEffectParameters appLinkBtnTouchEffect;

            /// <summary>
            /// Параметры эффекта нажатия на кнопку закрытия менюхи баннера.
            /// </summary>
            [InspectorCollapsedFoldout]
            [InspectorComment(CommentType.None, "Параметры эффекта нажатия на кнопку закрытия менюхи.")]
            [ShowInInspector]
            [InspectorMargin(20)]
            public TouchEffectParameters closeBtnTouchEffect;

            /// <summary>
            /// Тип баннера в системе вьюх. По умолчанию CrossPromotionView.
            /// </summary>
            [ShowInInspector]
            [InspectorOrder(0.3)]
            [InspectorComment(CommentType.None, "Тип баннера в системе менюшек.")]
            [InspectorMargin(10)]
            public MageAppUIViewMode uiViewMode = MageAppUIViewMode.CrossPromotionView;
            /// <summary>
            /// Использовать стандартный UIContainer для баннеров.
            /// </summary>
            [InspectorOrder(0.3)]
            [InspectorComment(CommentType.None, "Использовать стандартный UI Container для баннеров.")]
            [ShowInInspector]
            public bool useDefaultUIContainer = true;
            /// <summary>
            /// Дополнительные множитель скейла для баннера.
            /// </summary>
            [InspectorOrder(0.3)]
            [InspectorComment(CommentType.None, "Применить дополнительный скейл к баннеру.")]
            [ShowInInspector]
            public Vector3 additionalScale = Vector3.one;
        }

        #region Logs
        [Serializable]
        public class PromoUsageLog
        {
            public LogOptions processing;
            public PromoUsageAnalyticsLog analytics;
        }

        [Serializable]
        public class ProcessingAndAnalyticsLog
        {
            public LogOptions processing;
            public LogOptions analytics; 
        }

        [Serializable]
        public class PromoUsageAnalyticsLog
        {
            [SerializeField]
            private bool _enabled;
            [NotSerialized]
            public bool enabled
            {
                get {
                    return AppSettings.instance.promo.logMessages && _enabled;
                }
            }

            [SerializeField]
            [InspectorShowIf("enabled")]
            [InspectorComment(CommentType.None, "Отрисовка границ иконки, и цветовая сигнализация смены ее состояния видимости.")]
            private bool _drawIconBoundingBox;
            /// <summary>
            /// Requires enabled as well, so turning off promo.logMessages also stops bounding-box
            /// drawing.
            /// </summary>
            public bool drawIconBoundingBox
            {
                get {
                    return enabled && _drawIconBoundingBox;
                }
            }
            [InspectorShowIf("enabled")]
            public Color messageColor = Color.cyan;

            [InspectorShowIf("drawIconBoundingBox")]
            [InspectorComment(CommentType.None, "Иконка видна пользователю.")]
            public Color iconIsVisibleColor = Color.green;
            [InspectorShowIf("drawIconBoundingBox")]
            [InspectorComment(CommentType.None, "Осуществляется переключение иконки между состояниями видимости.")]
            public Color iconIsChangingStateColor = Color.gray;
            [InspectorShowIf("drawIconBoundingBox")]
            [InspectorComment(CommentType.None, "Иконка не видна пользователю.")]
            public Color iconIsHiddenColor = Color.red;
            [InspectorShowIf("drawIconBoundingBox")]
            [InspectorComment(CommentType.None, "Цвет границ камеры.")]
            public Color cameraColor = Color.cyan;
            [InspectorShowIf("drawIconBoundingBox")]
            [InspectorComment(CommentType.None, "Цвет границ объектов, за которые иконка может спрятаться.")]
            public Color iconOverlappingObjectsColor = Color.magenta;
        }

        [Serializable]
        public class LogOptions
        {
            [SerializeField]
            private bool _enabled;

            [NotSerialized]
            public bool enabled
            {
                get {
                    return AppSettings.instance.promo.logMessages && _enabled;
                }
            }

            [InspectorShowIf("enabled")]
            public Color messageColor = Color.cyan;
        }

        #endregion Logs
    }
    #endregion PromoSettings

    #region UISettings
    [InspectorMargin(20)]
    [InspectorOrder(30d)]
    [InspectorCategory("UI")]
    [InspectorName("UI")]
    [InspectorHeader("Параметры UI: язык, Resources, UIView")]
    [ShowInInspector]
    public UISettings ui;

    [Serializable]
    public class UISettings
    {
        #region LangCount
        /// <summary>
        /// Used as the expected dictionary size: supportedLang refills the map when it holds fewer
        /// entries, and its setter accepts only maps of exactly this size.
        /// </summary>
        private const int langCount = 19;// Препятствует добавлению языков без расширения размера

        [SerializeField]
        [InspectorHidePrimary]
        private Dictionary<MageAppUILang, bool> _supportedLang;

        [ShowInInspector]
        [InspectorShowIf("_isMultiLang")]
        public Dictionary<MageAppUILang, bool> supportedLang
        {
            get {
                if(_supportedLang == null || _supportedLang.Count < langCount)
                {
                    if(_supportedLang == null) _supportedLang = new Dictionary<MageAppUILang, bool>();
                    Array values = Enum.GetValues(typeof( MageAppUILang ));
                    foreach(var v in values)
                    {
                        MageAppUILang lang = (MageAppUILang)v;
                        // Existing entries keep their value; only missing languages are added.
                        if(!_supportedLang.ContainsKey(lang)) _supportedLang.Add(lang, false);
                    }
                    _supportedLang[MageAppUILang.en] = true;
                }
                return _supportedLang;
            }
            private set {
                // Assignments that are null or not exactly langCount entries are ignored without
                // any message.
                if(value != null && value.Count == langCount) _supportedLang = value;
            }
        }
        #endregion LangCount

        [SerializeField]
        [InspectorHidePrimary]
        private bool _isMultiLang = true;
        [ShowInInspector]
        [InspectorComment(CommentType.None,"!R")]
        public bool isMultiLang
        {
            get { return _isMultiLang; }
            private set { 
                _isMultiLang = value;
                if(_isMultiLang) 
                {
                    _defaultLang = MageAppUILang.en;
                    _defaultLangStr = string.Empty;
                }
            }
        }

        [SerializeField]
        [InspectorHidePrimary]
        private MageAppUILang _defaultLang = MageAppUILang.en;
        /// <summary>
        /// Cache for defaultLangStr; not serialized, so it starts empty after each load and every
        /// setter clears it.
        /// </summary>
        private string _defaultLangStr = string.Empty;
        [ShowInInspector]
        [InspectorComment(CommentType.None,"!R")]
        public MageAppUILang defaultLang
        {
            get {
                return _defaultLang;
            }
            private set {
                _defaultLangStr = string.Empty;
                if(_isMultiLang)
                {
                    // Reading supportedLang here may repair the map first, so en can become true
                    // before this check.
                    if(supportedLang[MageAppUILang.en])
                    {
                        if(value == MageAppUILang.en) _defaultLang = value;
                        else Debug.LogError( MgUnityExtension.AddTime("AppSettings:DefaultLang: '")+value+"' no suppoerted value!");
                    }
                    else
                    {
                        if(value != MageAppUILang.en && supportedLang[value])
                            _defaultLang = value;
                        else
                            Debug.LogError( MgUnityExtension.AddTime("AppSettings:DefaultLang: '")+value+"' is not suppoerted lang!");
                    }
                        
                }
                else
                {
                    if (value != MageAppUILang.en)
                        _defaultLang = value;
                }
            }
        }

        /// <summary>
        /// Computed once from defaultLang and cached until a setter clears _defaultLangStr.
        /// </summary>
        public string defaultLangStr
        {
            get {
                if(string.IsNullOrEmpty(_defaultLangStr))
                {
                    _defaultLangStr = defaultLang.ConvertToString();
                }
                return _defaultLangStr;
            }
        }

        [InspectorRange(-2f, 300f, float.NaN)]
        [InspectorComment(CommentType.None, "Screen SleepTimeout.NeverSleep = -1 or SleepTimeout.SystemSetting = -2")]
        public int sleepTimeout = SleepTimeout.NeverSleep;// -1 or SleepTimeout.SystemSetting = -2

        #region Resources
        [Obsolete("AppSettings.UI.Nested.cs - use property uriHome")]
        public string UrlHome {
            get { return uriHome; }
        }

        [InspectorMargin(12)]
        [InspectorComment(CommentType.None, "Сайт: домашняя страница")]
        [ShowInInspector]
        public string uriHome {
            // Fixed literal with no backing field.
            get { return "http://bridetia.com"; }
        }

        [Obsolete("AppSettings.UI.Nested.cs - use property uriTexts")]
        public string UriTexts
        {
            get { return uriTexts; }
        }
        [ShowInInspector]
        [InspectorComment(CommentType.None, "Путь к текстовым assets в Resources")]
        public string uriTexts
        {
            // Returns a fixed Resources prefix ending in a slash, so callers can append a file
            // name directly.
            get {
                return "UI/Texts/";
            }
        }

        [Obsolete("AppSettings.UI.Nested.cs - use property uriTextures")]
        public string UriTextures
        {
            get { return uriTextures; }
        }

        [InspectorComment(CommentType.None, "Путь к текстурам в Resources")]
        [ShowInInspector]
        public string uriTextures
        {
            get {
                return "UI/Textures/";
            }
        }

        [Obsolete("AppSettings.UI.Nested.cs - use property uriSounds")]
        public string UriSounds
        {
            get { return uriSounds; }
        }

        [ShowInInspector]
        [InspectorComment(CommentType.None, "Путь к звуковым эффектам в Resources")]
        public string uriSounds
        {
            // Fixed sounds folder; uriClick appends clickName to it.
            get {
                return "UI/Sounds/";
            }
        }
        #endregion Resources

        #region Click
        /// <summary>
        /// Not serialized, so every instance starts with "SingleClick" when loaded.
        /// </summary>
        [NonSerialized]
        private string _clickName = "SingleClick";

        [ShowInInspector]
        [InspectorComment(CommentType.None, "Имя аудиофайла клика")]
        public string clickName {
            get { return _clickName; }
            // Null or empty values fall back to "SingleClick", so clickName is never empty.
            private set {
                if(!string.IsNullOrEmpty(value))
                    _clickName = value;
                else
                    _clickName = "SingleClick";
            }
        }

        [ShowInInspector]
        public string uriClick
        {
            get {
                return uriSounds + clickName;
            }
        }
        #endregion Click
    }
    #endregion UISettings

    #region EffectSettings
    [InspectorMargin(20)]
    [InspectorOrder(30.1)][InspectorCategory("UI")]
    [InspectorHeader("Параметры Effects: fading")]
    [ShowInInspector]
    public EffectSettings effect;

    [Serializable]
    public class EffectSettings
    {
        [InspectorTooltip("Параметры по умолчанию для ScreenFading")]
        public FadingParams fading;

        [InspectorTooltip("Параметры по умолчанию для фона затемнения Parental Gate")]
        public BackScreenParams parentalGateBackScreen;

        [InspectorTooltip("Параметры по умолчанию для фона затемнения банера Cross Promotion")]
        public BackScreenParams crossPromoBannerBackScreen;
    }
    #endregion EffectSettings

    #region Deprecated Region
    [Obsolete("use field: iap")]
    [InspectorHidePrimary]
    public IAPSettings IAP
    {
        get {
            return iap;
        }
    }

    [Obsolete("use field: ui")]
    [InspectorHidePrimary]
    public UISettings UI
    {
        get {
            return ui;
        }
    }
    [Obsolete("use field: effect")]
    [InspectorHidePrimary]
    public EffectSettings Effect {
        get {
            return effect;
        }
    }

    /// <summary>
    /// Push settings for the active app type, read with the indexer; _pnsList and appInfo must be
    /// set and the map must contain that type, or the read throws.
    /// </summary>
    public PNSSettings pns
    {
        get {
            return _pnsList[appInfo.activeAppType];
        }
    }
    #endregion Deprecated Region
}
