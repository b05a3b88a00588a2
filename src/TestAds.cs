/*
 * Asks the global AdsController to show an ad, passing an empty string, when ShowAd is called.
 */
using MageToolkit.Services.Ads;
using UnityEngine;
using UnityEngine.UI;

public class TestAds : MonoBehaviour
{
    public Text text;

    public void ShowAd()
    {
        GlobalSingletonBehaviour<AdsController>.instance.OnShowUnityAds(string.Empty);
    }
}
