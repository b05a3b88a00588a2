/*
 * Starts a 1.3-second screen fade-in as the object wakes, printing a reminder when levelType was
 * left at Nothing.
 */
using UnityEngine;

namespace SuperABC.UI
{
    using Mage.Effects;

    public class OnLevelLoad : MonoBehaviour
    {
        public LevelType levelType;

        void Awake()
        {
            if (levelType == LevelType.Nothing)
                print($"OnLevelLoad: Current type is {levelType}. Please, choose correct level;");
            MgScreenFaderController.Run(MageAppFadingMode.In, 1.3F);
        }

        void OnAnalytics()
        {
        }
    }
}
