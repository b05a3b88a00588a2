// Stand-in for the cross-promotion service: promo icons made locally, nothing downloaded.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MTK.Services.CrossPromotion
{
    /// <summary>
    /// Offers as many promo icons for the current UI language as were set for it (or for
    /// MageAppUILang.none, which stands for every language); none by default. The loaded icons
    /// "1_Icon", "2_Icon"... are hidden templates under this object; callers get copies.
    /// </summary>
    public class CrossManager : GlobalSingletonBehaviour<CrossManager>
    {
        private readonly Dictionary<MageAppUILang, int> _promosForLanguage = new Dictionary<MageAppUILang, int>();
        private readonly List<PromoIconCopy> _icons = new List<PromoIconCopy>();

        public void SetNumberOfPromosForLanguage(MageAppUILang lang, int count)
        {
            _promosForLanguage[lang] = count;
        }

        /// <summary>Replaces the loaded icons with those offered for the current language.</summary>
        public void LoadPromoForCurrentLanguage()
        {
            foreach (var icon in _icons)
            {
                if (icon)
                {
                    Destroy(icon.gameObject);
                }
            }
            _icons.Clear();
            for (int i = 0; i < PromosForCurrentLanguage(); i++)
            {
                var go = new GameObject((i + 1) + "_Icon");
                go.transform.SetParent(transform, false);
                go.SetActive(false);
                _icons.Add(go.AddComponent<PromoIconCopy>());
            }
        }

        public int CountIconsForCurrentLanguage()
        {
            return _icons.Count;
        }

        /// <summary>
        /// A new copy of the loaded icon at index, named like it, active when the app settings
        /// say so (autoEnable, on by default).
        /// </summary>
        public PromoIconCopy GetIconCopyByIndex(int index)
        {
            var template = _icons[index];
            var copy = Instantiate(template.gameObject);
            copy.name = template.name;
            var settings = AppSettings.instance.promo?.iconSettings;
            copy.SetActive(settings == null || settings.autoEnable);
            return copy.GetComponent<PromoIconCopy>();
        }

        /// <summary>The UI language changed: the icons of the new one are loaded.</summary>
        public void ChangedLanguage()
        {
            LoadPromoForCurrentLanguage();
        }

        private int PromosForCurrentLanguage()
        {
            MageAppUILang lang;
            int count;
            if (Enum.TryParse(AppState.instance.currentLangStr, true, out lang) && _promosForLanguage.TryGetValue(lang, out count))
            {
                return count;
            }
            return _promosForLanguage.TryGetValue(MageAppUILang.none, out count) ? count : 0;
        }
    }
}
