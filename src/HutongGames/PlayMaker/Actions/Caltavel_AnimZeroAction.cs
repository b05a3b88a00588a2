/*
 * Moves the owner's parent by the owner's local offset and zeroes that offset, so the parent's
 * origin lands where the child was. The owner must have a parent.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
  [ActionCategory("Caltavel_UniAction")]
  [Tooltip("Verification is anim plaing")]
  public class Caltavel_AnimZeroAction : FsmStateAction
  {
    [RequiredField]
    public FsmOwnerDefault gameObject;
    GameObject go;
    GameObject parent;

    public override void OnEnter()
    {
      go = Fsm.GetOwnerDefaultTarget(gameObject);
      parent = go.transform.parent.gameObject;
      Vector3 pos = go.transform.localPosition;
      Vector3 scale = parent.transform.localScale;

      // The offset is scaled by the parent's localScale to turn it into world units. This holds
      // exactly only when the parent is unrotated and its own ancestors are unscaled.
      parent.transform.position += new Vector3(pos.x*scale.x, pos.y * scale.y, pos.z * scale.z);
      go.transform.localPosition = Vector3.zero;

      Finish();
    }
  }
}
