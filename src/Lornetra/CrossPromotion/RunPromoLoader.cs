/*
 * On Start, sets the global CrossManager's promo count to three for the language value none, then
 * asks it to load promos for the current language.
 */
using System.Collections.Generic;
using Helpers.RemoteSettingsWrapper;
using MTK.Services.CrossPromotion;
using UnityEngine;

namespace Lornetra.CrossPromotion
{
    public class RunPromoLoader : MonoBehaviour
    {
        public List<AssetBundle> assetsBundles = new List<AssetBundle>();

        private void Start()
        {
            GlobalSingletonBehaviour<CrossManager>.instance.
                SetNumberOfPromosForLanguage(MageAppUILang.none, 3);

            GlobalSingletonBehaviour<CrossManager>.instance.
                LoadPromoForCurrentLanguage();
        }
    }
}
