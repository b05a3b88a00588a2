/*
 * Picks one of four floats by the main camera's width-to-height aspect and stores it. A value of 0
 * counts as unset.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
  [ActionCategory("Caltavel_Uni")]
  public class Aspect_SetFloat : FsmStateAction
  {
    public FsmFloat pad;
    public FsmFloat p4;
    public FsmFloat p5;

    public FsmFloat iPhoneX;
    public FsmFloat store;

    public override void OnEnter()
    {
      store.Value = GetNeededValue();
      Finish();
    }

    float GetNeededValue()
    {
      float neededValue = 0;
      // Bands by aspect: up to 0.51 uses iPhoneX, or p5 when iPhoneX is 0. Up to 0.57 uses p5, up
      // to 0.635 uses p4, and anything wider uses pad. For example, 0.6 selects p4. In the last
      // three bands a zero setting leaves the result at 0.
      float aspect = Camera.main.aspect;
      if (aspect <= 0.51f)
      {
        if (iPhoneX.Value != 0)
          neededValue = iPhoneX.Value;
        else
          neededValue = p5.Value;
      }
      else if (aspect <= 0.57f)
      {
        if (p5.Value != 0)
          neededValue = p5.Value;
      }
      else if (aspect <= 0.635f)
      {
        if (p4.Value != 0)
          neededValue = p4.Value;
      }
      else
      {
        if (pad.Value != 0)
          neededValue = pad.Value;
      }
      return neededValue;
    }
  }
}
