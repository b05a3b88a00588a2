/*
 * Chooses between starting the game and touching the purchase lock. Only a non-paid app with the
 * "buyall" unlock counts as full and goes straight to startGame. Otherwise, in the main menu, the
 * lock is touched only when the central platform's first child has more than one child; elsewhere
 * it is always touched. If no object named "LockObj" exists, neither event is sent.
 */
using JalroVia.Carousel;
using HutongGames.PlayMaker;
using UnityEngine;

namespace Lornetra.InApp
{
    [ActionCategoryAttribute("Lornetra_Misc")]
    public class IsLockedVersion : FsmStateAction
    {
        public FsmEvent createInApp;
        public FsmEvent startGame;

        public bool isMainMenu;
        public FsmGameObject centralPlatform;

        bool _isFullVers
        {
            get
            {
                return AppSettings.instance.appInfo.activeAppType != MageAppType.paid && InAppProducts.instance.GetUnlock("buyall");
            }
        }

        public override void OnEnter()
        {
            if (_isFullVers)
            {
                Fsm.Event(startGame);
            }
            else
            {
                CreateInApp(centralPlatform.Value);
            }

            Finish();
        }

        void CreateInApp(GameObject platform)
        {
            if (isMainMenu)
            {
                Transform child = platform.transform.GetChild(0);
                if (child.transform.childCount > 1)
                    InvokeDoTouchMethod();
                else
                    Fsm.Event(startGame);
            }
            else
            {
                InvokeDoTouchMethod();
            }
        }

        void InvokeDoTouchMethod()
        {
            GameObject lockObj = GameObject.Find("LockObj");

            if (lockObj)
            {
                lockObj.GetComponent<IAPUILockButton>().Invoke("DoTouch", 0);

                Fsm.Event(createInApp);
            }
        }
    }
}
