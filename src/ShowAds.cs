/*
 * PlayMaker action that, on entering its state, asks the AdsController to show an ad when allowed
 * and finishes at once either way. Owning the buyall unlock blocks ads; otherwise a preference of
 * comma-separated name:flag pairs decides per level type.
 */
using System;
using HutongGames.PlayMaker;
using MageToolkit.Services.Ads;
using UnityEngine;

public class ShowAds : FsmStateAction
{
    public LevelType levelType = LevelType.Nothing;

    public override void OnEnter()
    {
        DoShowAds();
        Finish();
    }

    private void DoShowAds()
    {
        if (IsAllowed())
            GlobalSingletonBehaviour<AdsController>.instance.OnShowUnityAds(string.Empty);
    }

    private bool IsAllowed()
    {
        var unlockBuyall = InAppProducts.instance.GetUnlock("buyall");
        if (unlockBuyall) return false;
        var isAllowed = true;
        var datas = PlayerPrefs.GetString("ads.handleParams",
            "bubble:false,conveyer:false,hideseek:true").Split(',');
        // Pairs are read by position, not by name: Nothing reuses the first (bubble) flag and
        // unlisted types stay allowed.
        switch (levelType)
        {
            case LevelType.BubbleGame:
                isAllowed = datas[0].Split(':')[1] == "true";
                break;
            case LevelType.ConveyerGame:
                isAllowed = datas[1].Split(':')[1] == "true";
                break;
            case LevelType.HideAndSeekGame:
                isAllowed = datas[2].Split(':')[1] == "true";
                break;
            case LevelType.Nothing:
                isAllowed = datas[0].Split(':')[1] == "true";
                break;
        }
        return isAllowed;
    }
}
