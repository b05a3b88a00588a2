/*
 * Places the owner at one of four preset positions chosen by the main camera's aspect, then
 * finishes. A zero vector counts as unset.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
  [ActionCategory("Caltavel_Uni")]
  public class Aspect_SetPos : FsmStateAction
  {
    public FsmOwnerDefault own;
    public FsmVector3 pad;
    public FsmVector3 p4;
    public FsmVector3 p5;
    public FsmVector3 iPhoneX;
    public FsmVector3 androidWideValue;

    public Space space;

    public override void OnEnter()
    {
      Transform tr = Fsm.GetOwnerDefaultTarget(own).transform;
      Vector3 newPos = GetNeededPosition();
      // Without a parent, localPosition is the world position, so Self space or no parent both
      // write localPosition. Only a parented object in World space gets its world position set.
      if (space == Space.Self || tr.parent == null) tr.localPosition = newPos;
      else tr.position = newPos;

      Finish();
    }

    Vector3 GetNeededPosition()
    {
      Vector3 neededPos = Vector3.zero;
      float aspect = Camera.main.aspect;
      // Below this 0.53 aspect, androidWideValue is used, or p5 when that is zero. Up to 0.57 uses
      // p5, up to 0.67 uses p4, and wider uses pad. For example, aspect 0.56 picks p5; if p5 is
      // zero the result stays Vector3.zero.
      float separator = 0.53f;

      if (aspect <= separator)
      {
        if (androidWideValue.Value != Vector3.zero)
          neededPos = androidWideValue.Value;
        else
          neededPos = p5.Value;
      }
      else if (aspect <= 0.57f)
      {
        if (p5.Value != Vector3.zero)
          neededPos = p5.Value;
      }
      else if (aspect <= 0.67f)
      {
        if (p4.Value != Vector3.zero)
          neededPos = p4.Value;
      }
      else
      {
        if (pad.Value != Vector3.zero)
          neededPos = pad.Value;
      }
      return neededPos;
    }
  }
}
