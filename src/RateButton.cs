using UnityEngine;
using UnityEngine.Analytics;

[DisallowMultipleComponent]
public class RateButton : BaseOpenUrlButton
{
    [FullInspector.InspectorCategory("Action")] public GameObject UIView;

    private readonly string
        actionPart = "action",
        goodAnswer = "good_answer",
        badAnswer = "bad_answer",
        closePart = "close",
        requestPart = "request",
        rwPart = "rw";

    override protected void DoTouch()
    {
        string androidParamName = string.Empty;
#if UNITY_ANDROID
        androidParamName = "ANDROID_FORCIBLY_OPEN_STORE";
#endif
        int param = RemoteSettings.GetInt(androidParamName, 1);
        param = 1;
        if (widgetSettings.parentalGate)
        {
            var keyCode = AnalyticsKey.Create(new MtkAnalyticsKey(rwPart, requestPart).SetStore());
            GlobalSingletonBehaviour<AppState>.instance.parentalGateSvc.CreateUIView(
                p =>
                {
                    Analytics.CustomEvent(keyCode, new System.Collections.Generic.Dictionary<string, object> { { actionPart, goodAnswer } });
                    OpenReview();
                    Destroy(UIView);
                },
                r =>
                {
                    Analytics.CustomEvent(keyCode,
                        new System.Collections.Generic.Dictionary<string, object> { { actionPart, badAnswer } });
                },
                c =>
                {
                    Analytics.CustomEvent(keyCode,
                        new System.Collections.Generic.Dictionary<string, object> { { actionPart, closePart } });
                });

        }
        else
        {
            OpenReview();
            Destroy(UIView);
        }
    }

    private void OpenReview()
    {
        var rateMenuType = PlayerPrefs.GetInt("TypeOfRateAppMenu");
        if (rateMenuType == 3)
        {
            ReviewRequestProxy.SetOldMode(false);
            ReviewRequestProxy.RequestReview();
        }
        else
        {
            ReviewRequestProxy.OpenReview();
        }
    }
}
