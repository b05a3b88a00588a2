using UnityEngine;

namespace Helpers.RemoteSettingsWrapper
{
    /// <summary>
    /// Defaults used when remote values are missing or the device is offline; every field is
    /// written to PlayerPrefs by RemoteSettingsController.
    /// </summary>
    public class RemoteConfigContainer
    {
        public int rateThisAppMode = 1;
        
        public int freeContent = 4;
        
        public string adsHandleParam = "bubble:false,conveyer:false,hideseek:true";

        public string iapParams = "true, 1";

        // Format should be string with begins  first value then the next: "1,2"
        // First value: chance of the appearance of the pop-up for the first time;
        // Second value: chance of pop-up for all subsequent times.
        public string rateAppChances = "1,1";

        /// <summary>
        /// Entries are split on ',' then on '_', so each must be "lang_value" with no extra
        /// underscores or commas inside the value.
        /// </summary>
        public string crossPromo = "ru_10/2/4/6/8,en_10/2/4/6/8,de_10/2/4/6/8," +
                                   "es_10/2/4/6/8,pt_10/2/4/6/8,fr_10/2/4/6/8,it_10/2/4/6/8," +
                                   "tr_10/2/4/6/8,ja_10/2/4/6/8,ko_10/2/4/6/8,zh_10/2/4/6/8";
        public bool isRateAppEnabled = true;
        public bool isCrossPromoEnabled = true;
        public bool isChooseModeEnabled = true;
    }
}
