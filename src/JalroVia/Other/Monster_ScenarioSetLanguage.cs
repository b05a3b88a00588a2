/*
 * On start it writes the current language string into the scenario player's global variable
 * "[language]", adding the key with a warning if it is absent. It then removes itself.
 */
using UnityEngine;

namespace JalroVia.Other
{
    public class Monster_ScenarioSetLanguage : MonoBehaviour
    {
        string nameVar = "[language]";

        void Start()
        {
            SetValue(nameVar, AppState.instance.currentLangStr);
            // Destroy(this) removes only this component; its GameObject stays.
            Destroy(this);
        }

        private void SetValue(string param, string lang)
        {
            if (!ScenarioPlayer.global_vars.ContainsKey(param))
            {
                ScenarioPlayer.global_vars.Add(param, lang);
                Debug.LogWarning(param + "is not found");
            }
            else
            {
                ScenarioPlayer.global_vars.SafeSet(param, lang);
            }
        }
    }
}
