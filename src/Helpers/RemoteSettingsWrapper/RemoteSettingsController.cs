/*
 * Copies remote configuration into PlayerPrefs. If the device is online at Awake it subscribes to
 * RemoteSettings.Updated; otherwise it saves the container's defaults at once. The handler starts
 * from defaults, overrides each field whose remote key exists and saves the result. Saving writes
 * flags, parsed chances, per-language cross-promo strings and parameters, then reconciles free
 * content with a file-backed per-language container.
 */
using System;
using System.IO;
using Assets.Scripts;
using UnityEngine;

namespace Helpers.RemoteSettingsWrapper
{
    public class RemoteSettingsController : MonoBehaviour
    {
        // List of RemoteSettings keys
        private const string freeContentForEachLanguageKey = "freeContent";
        private const string crossPromoForEachLanguageKey = "crossPromo";
        private const string chancesForRateAppKey = "rateAppChances";
        private const string rateThisAppModeKey = "rateAppMode";
        private const string isRateAppEnabledKey = "isRateAppEnabled";
        private const string isCrossPromoEnabledKey = "isCrossPromoEnabled";
        private const string isChooseModeMenuEnabledKey = "isChooseModeEnabled";
        /// <summary>
        /// Unlike the other keys, this one is also the PlayerPrefs key its value is saved under.
        /// </summary>
        private const string iapAudioParams = "iapAudioParams";
        
        /// <summary>
        /// Kept so OnDestroy removes the same delegate it added; it stays null when Awake took the
        /// offline path.
        /// </summary>
        private RemoteSettings.UpdatedEventHandler _updatedEventHandler;

        private void Awake()
        {
            // Reachability is checked only here, so a device offline at Awake saves the defaults
            // and never subscribes for later updates on this object.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                _updatedEventHandler =
                    GetValuesFromRemoteSettings;

                RemoteSettings.Updated += _updatedEventHandler;
            }
            else
            {
                // SaveNewValuesToPrefs to save default settings in PlayerPrefs
                SaveNewValuesToPrefs(new RemoteConfigContainer());
            }
        }

        private void OnDestroy()
        {
            if (_updatedEventHandler != null)
                RemoteSettings.Updated -= _updatedEventHandler;
        }

        private void GetValuesFromRemoteSettings()
        {
            // Updates raised before frame 2 are dropped without saving anything.
            if (Time.frameCount >= 2)
            {
                // Starting from defaults means a key absent remotely is reset to its default, not
                // kept from earlier PlayerPrefs.
                var container = new RemoteConfigContainer();

                if (RemoteSettings.HasKey(freeContentForEachLanguageKey))
                    container.freeContent = RemoteSettings.GetInt(freeContentForEachLanguageKey);

                if (RemoteSettings.HasKey(crossPromoForEachLanguageKey))
                    container.crossPromo = RemoteSettings.GetString(crossPromoForEachLanguageKey);

                if (RemoteSettings.HasKey(chancesForRateAppKey))
                    container.rateAppChances = RemoteSettings.GetString(chancesForRateAppKey);

                if (RemoteSettings.HasKey(iapAudioParams))
                    container.iapParams = RemoteSettings.GetString(iapAudioParams);

                if (RemoteSettings.HasKey(rateThisAppModeKey))
                    container.rateThisAppMode = RemoteSettings.GetInt(rateThisAppModeKey);

                if (RemoteSettings.HasKey(isRateAppEnabledKey))
                    container.isRateAppEnabled = RemoteSettings.GetBool(isRateAppEnabledKey);

                if (RemoteSettings.HasKey(isCrossPromoEnabledKey))
                    container.isCrossPromoEnabled = RemoteSettings.GetBool(isCrossPromoEnabledKey);

                if (RemoteSettings.HasKey(isChooseModeMenuEnabledKey))
                    container.isChooseModeEnabled = RemoteSettings.GetBool(isChooseModeMenuEnabledKey);

                // This key is composed through AnalyticsKey.Create rather than a constant, and the
                // same value is both looked up and logged.
                var key = AnalyticsKey.Create(new AppAnalyticsKey("ads", "handleShowParam"));
                if (RemoteSettings.HasKey(key))
                    container.adsHandleParam = RemoteSettings.GetString(key);

                Debug.Log(key);

                SaveNewValuesToPrefs(container);
            }
        }

        private void SaveNewValuesToPrefs(RemoteConfigContainer data)
        {
            // The comma splits both the chance pair and the cross-promo entries; the underscore
            // splits a language code from its value.
            var firstChanceSeparator = ',';
            var secondChanceSeparator = '_';

            PlayerPrefs.SetInt("IsRateThisAppEnabled", data.isRateAppEnabled ? 1 : 0);
            PlayerPrefs.SetInt("IsCrossEnabled", data.isCrossPromoEnabled ? 1 : 0);

            // Set mode of rate app message
            PlayerPrefs.SetInt("RateAppMode", data.rateThisAppMode);

            // Needs at least two integers: the default "1,1" stores 1 and 1. A non-numeric part
            // throws FormatException and a single part throws IndexOutOfRangeException, stopping
            // the save before the later keys are written.
            var chances = data.rateAppChances.Split(firstChanceSeparator);
            PlayerPrefs.SetInt("FirstChanceToView", int.Parse(chances[0]));
            PlayerPrefs.SetInt("ChanceToView", int.Parse(chances[1]));

            // Free content - Remote Setting
            PlayerPrefs.SetInt("FreeContent", data.freeContent);

            // Cross Promotion - Remote Setting
            var crossSplittedData = data.crossPromo.Split(firstChanceSeparator);
            foreach (var item in crossSplittedData)
            {
                // For example "ru_10/2/4/6/8" stores "10/2/4/6/8" under "Cross_ru"; a repeated
                // language keeps its last entry, and an entry without an underscore throws.
                var crossSecondSpittedData = item.Split(secondChanceSeparator);
                var key = string.Concat("Cross_", crossSecondSpittedData[0]);
                PlayerPrefs.SetString(key, crossSecondSpittedData[1]);
            }

            PlayerPrefs.SetString(iapAudioParams, data.iapParams);

            PlayerPrefs.SetString("ads.handleParams", data.adsHandleParam);

            // Check the remote free content and free content of the json
            CheckFreeContent();
        }

        /// <summary>
        /// Raises each language's free content in the file-backed container to at least the remote
        /// value and saves it. With remote 4, a stored 6 stays 6 and a stored 2 becomes 4; a null
        /// load starts every language at the remote value.
        /// </summary>
        private static void CheckFreeContent()
        {
            var noJsonRemoteContent = PlayerPrefs.GetInt("FreeContent", 4);

            var jsonContent = ContainerForFreeContent.LoadFromFile() ?? new ContainerForFreeContent
            {
                    de = noJsonRemoteContent,
                    en = noJsonRemoteContent,
                    ru = noJsonRemoteContent,
                    ja = noJsonRemoteContent,
                    fr = noJsonRemoteContent,
                    es = noJsonRemoteContent,
                    it = noJsonRemoteContent,
                    ko = noJsonRemoteContent,
                    zh = noJsonRemoteContent,
                    tr = noJsonRemoteContent,
                    pt = noJsonRemoteContent,
            };

            jsonContent.de = Mathf.Max(jsonContent.de, noJsonRemoteContent);
            jsonContent.en = Mathf.Max(jsonContent.en, noJsonRemoteContent);
            jsonContent.ru = Mathf.Max(jsonContent.ru, noJsonRemoteContent);
            jsonContent.ja = Mathf.Max(jsonContent.ja, noJsonRemoteContent);
            jsonContent.fr = Mathf.Max(jsonContent.fr, noJsonRemoteContent);
            jsonContent.es = Mathf.Max(jsonContent.es, noJsonRemoteContent);
            jsonContent.it = Mathf.Max(jsonContent.it, noJsonRemoteContent);
            jsonContent.ko = Mathf.Max(jsonContent.ko, noJsonRemoteContent);
            jsonContent.zh = Mathf.Max(jsonContent.zh, noJsonRemoteContent);
            jsonContent.tr = Mathf.Max(jsonContent.tr, noJsonRemoteContent);
            jsonContent.pt = Mathf.Max(jsonContent.pt, noJsonRemoteContent);

            jsonContent.SaveToFile();
            // Only the ru entry is written back, so "FreeContent" can end higher than the remote
            // value while other languages change only in the file.
            PlayerPrefs.SetInt("FreeContent", jsonContent.ru);
        }
    }
}
