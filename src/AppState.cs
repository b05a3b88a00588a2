using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// State shared by the whole app: the open view flags, the widget lock, the UI language and the
/// parental gate service.
/// </summary>
public class AppState : GlobalSingletonBehaviour<AppState>
{
    /// <summary>
    /// DummyView alone means no view is open.
    /// </summary>
    public MageAppUIViewMode uiViewMode = MageAppUIViewMode.DummyView;

    /// <summary>
    /// While true, taps on ButtonWidgets are ignored.
    /// </summary>
    public bool lockWidgets;

    public IParentalGateService parentalGateSvc;

    /// <summary>
    /// The UI language, e.g. "en": the device language when the settings support it, else the
    /// default language of the settings.
    /// </summary>
    public string currentLangStr { get; private set; }

    private static readonly Dictionary<SystemLanguage, MageAppUILang> _deviceLangs = new Dictionary<SystemLanguage, MageAppUILang>
    {
        { SystemLanguage.English, MageAppUILang.en }, { SystemLanguage.Russian, MageAppUILang.ru },
        { SystemLanguage.Japanese, MageAppUILang.ja }, { SystemLanguage.French, MageAppUILang.fr },
        { SystemLanguage.Spanish, MageAppUILang.es }, { SystemLanguage.Italian, MageAppUILang.it },
        { SystemLanguage.Portuguese, MageAppUILang.pt }, { SystemLanguage.German, MageAppUILang.de },
        { SystemLanguage.Chinese, MageAppUILang.zh }, { SystemLanguage.ChineseSimplified, MageAppUILang.zh },
        { SystemLanguage.ChineseTraditional, MageAppUILang.zhTW }, { SystemLanguage.Korean, MageAppUILang.ko },
        { SystemLanguage.Turkish, MageAppUILang.tr }, { SystemLanguage.Ukrainian, MageAppUILang.uk },
        { SystemLanguage.Indonesian, MageAppUILang.id }
    };

    protected override void DoAwake()
    {
        base.DoAwake();
        currentLangStr = DetectLang();
        parentalGateSvc = new ParentalGateService();
    }

    private static string DetectLang()
    {
        AppSettings.UISettings ui = AppSettings.instance.ui;
        MageAppUILang lang;
        if (ui.isMultiLang && _deviceLangs.TryGetValue(Application.systemLanguage, out lang))
        {
            // A regional variant (base * 100 + n) falls back to its base language.
            if (!ui.supportedLang.SafeGet(lang, false) && (int)lang > 100)
                lang = (MageAppUILang)((int)lang / 100);
            if (ui.supportedLang.SafeGet(lang, false))
                return lang.ConvertToString();
        }
        return ui.defaultLangStr;
    }

    /// <summary>
    /// Back to the plain state: no view open, widgets unlocked, no parental gate.
    /// </summary>
    public void ResetState()
    {
        parentalGateSvc.CloseUIView();
        lockWidgets = false;
        uiViewMode = MageAppUIViewMode.DummyView;
    }

    public void LoadScene(int index)
    {
        SceneManager.LoadScene(index);
    }
}
