/*
 * Copies a value from ScenarioPlayer.global_vars into storeString, once or every frame.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
  [ActionCategory("Caltavel_Uni")]
  public class Caltavel_GetScenarString : FsmStateAction
  {
    public FsmString nameValue;
    public FsmString storeString;

    public FsmBool everyFrame;

    public override void OnEnter()
    {
      TryGet();
      if (!everyFrame.Value)
        Finish();
    }

    public override void OnUpdate()
    {
      TryGet();
    }

    void TryGet()
    {
      // A missing key, or a null or empty value, leaves storeString unchanged. Each value that is
      // found gets logged.
      if (ScenarioPlayer.global_vars.ContainsKey(nameValue.Value))
      {
        string val;
        ScenarioPlayer.global_vars.TryGetValue(nameValue.Value, out val);
        Debug.Log(val);
        if ((val != null) && (val != string.Empty))
        {
          storeString.Value = val;
        }
      }
    }

  }
}
