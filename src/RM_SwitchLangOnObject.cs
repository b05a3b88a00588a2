/*
 * Shows only the child whose name matches the current language code and hides its siblings. The
 * code comes from a PlayMaker global string or from AppState, chosen by isTakeFromAppLangVariable.
 */
using UnityEngine;

public class RM_SwitchLangOnObject : MonoBehaviour
{
    public bool isTakeFromAppLangVariable;
    public bool dontDestroy;
    GameObject needLangObj;

    /// <summary>
    /// Searches direct children only and compares names without regard to case. It returns the
    /// first match, or null.
    /// </summary>
    GameObject FindChild(GameObject parent, string childName)
    {
        for (int i = 0; i < parent.transform.childCount; ++i)
        {
            if (parent.transform.GetChild(i).name.ToLower() == childName.ToLower())
            {
                return parent.transform.GetChild(i).gameObject;
            }
        }

        return null;
    }

    // Use this for initialization
    void Start()
    {
        // Picks the language source by the flag.
        if (isTakeFromAppLangVariable)
            needLangObj = FindChild(gameObject, HutongGames.PlayMaker.FsmVariables.GlobalVariables.GetFsmString("FunnyFoods/AppLangForTextOnly").Value);
        else
            needLangObj = FindChild(gameObject, GlobalSingletonBehaviour<AppState>.instance.currentLangStr);

        // Siblings are hidden only when a match exists; with no match, every child keeps its
        // current state.
        if (needLangObj != null)
        {
            for (int i = 0; i < transform.childCount; ++i)
                transform.GetChild(i).gameObject.SetActive(false);

            needLangObj.SetActive(true);
        }

        // Unless dontDestroy is set, the component removes itself after Start, so later enables no
        // longer re-run the switch.
        if (!dontDestroy)
            Destroy(transform.GetComponent<RM_SwitchLangOnObject>());
    }

    /// <summary>
    /// Repeats the switch each time the object is enabled. On first activation it runs before
    /// Start, so the switch happens twice.
    /// </summary>
    void OnEnable()
    {
        if (isTakeFromAppLangVariable)
            needLangObj = FindChild(gameObject, HutongGames.PlayMaker.FsmVariables.GlobalVariables.GetFsmString("FunnyFoods/AppLangForTextOnly").Value);
        else
            needLangObj = FindChild(gameObject, GlobalSingletonBehaviour<AppState>.instance.currentLangStr);

        if (needLangObj != null)
        {
            for (int i = 0; i < transform.childCount; ++i)
                transform.GetChild(i).gameObject.SetActive(false);

            needLangObj.SetActive(true);
        }
    }
}
