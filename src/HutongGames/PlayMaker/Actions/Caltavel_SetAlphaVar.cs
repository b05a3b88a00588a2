/*
 * Sets the alpha of the material colour on every listed object, once or every frame.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
  [ActionCategory("Caltavel_UniAction")]
  public class Caltavel_SetAlphaVar : FsmStateAction
  {
    public FsmGameObject[] objs;
    public FsmFloat alpha;
    public FsmBool everyFrame;

    public override void OnEnter()
    {
      SetAlpha();
      if (!everyFrame.Value)
        Finish();
    }

    public override void OnUpdate()
    {
      SetAlpha();
    }

    public void SetAlpha()
    {
      // The clamp to 0..1 is written back into the alpha variable itself, so the FSM sees the
      // clamped value.
      if (alpha.Value > 1)
        alpha.Value = 1;
      if (alpha.Value < 0)
        alpha.Value = 0;
      for (int i = 0; i < objs.Length; i++)
      {
        GameObject go = objs[i].Value;
        // Empty slots are skipped. Each object must still have a Renderer. Reading .material gives
        // that renderer its own material instance.
        if (go != null)
        {
          Color c = go.GetComponent<Renderer>().material.color;
          c.a = alpha.Value;
          go.GetComponent<Renderer>().material.color = c;
        }
      }
    }
  }
}
