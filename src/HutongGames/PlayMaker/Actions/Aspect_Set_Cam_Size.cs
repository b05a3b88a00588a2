/*
 * Sets the main camera's orthographic size by interpolating pad, p4 and p5 along the screen's
 * long-to-short side ratio.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
  [ActionCategory("Caltavel_Uni")]
  public class Aspect_Set_Cam_Size : FsmStateAction
  {
    public FsmFloat pad;
    public FsmFloat p4;
    public FsmFloat p5;

    public override void OnEnter()
    {
      float aspect = Camera.main.aspect;
      // Inverting portrait values makes the ratio at least 1. Sizes run pad at 1.33, p4 at 1.5 and
      // p5 at 1.77, clamped beyond. For example, 1.415 gives the midpoint of pad and p4.
      if (aspect < 1)
        aspect = 1 / aspect;
      float newSize;
      if (aspect < 1.5f)
        newSize = Mathf.Lerp(pad.Value, p4.Value, Mathf.Clamp01((aspect - 1.33f) / 0.17f));
      else
        newSize = Mathf.Lerp(p4.Value, p5.Value, Mathf.Clamp01((aspect - 1.5f) / 0.27f));

      Camera.main.orthographicSize = newSize;

      Finish();
    }
  }
}
