/*
 * Sends trueEv when the requested content number is outside the free range and the game is neither
 * the paid build nor unlocked by the "buyall" purchase, unless oneGameBool is set. In every other
 * case it only finishes.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Monster_Logic")]
    public class CheckFourLiteVerGame : FsmStateAction
    {
        public FsmInt NeedNum;
        public FsmBool oneGameBool;
        public FsmEvent trueEv;

        /// <summary>
        /// Evaluated on each access; the purchase lookup runs only when the app type is not paid.
        /// </summary>
        private static bool _isFullVersion
        {
            get
            {
                bool result = false;
                if (AppSettings.instance.appInfo.activeAppType == MageAppType.paid)
                {
                    result = true;
                }
                else
                {
                    result = InAppProducts.instance.GetUnlock("buyall");
                }

                return result;
            }
        }

        public override void OnEnter()
        {
            // The free limit is read from PlayerPrefs and defaults to 4. Without a saved value,
            // NeedNum 4 or higher counts as locked and 0 to 3 stay free.
            int FreeContentNum = PlayerPrefs.GetInt("FreeContent", 4);

            if (NeedNum.Value >= FreeContentNum)
            {
                if (!_isFullVersion)
                {
                    if (!oneGameBool.Value)
                    {
                        Fsm.Event(trueEv);
                    }
                }
            }

            Finish();
        }
    }
}
