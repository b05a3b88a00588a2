/*
 * Writes whether the owner's legacy Animation is playing into isPlaying. With EveryFrame set, it
 * keeps refreshing each update; otherwise it stops after the first check.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
  [ActionCategory("Monster_Animation")]
  [Tooltip("Verification is anim plaing")]
  public class AnimationIsPlaing : FsmStateAction
  {
    [RequiredField]
    [Tooltip("The GameObject Clicked")]
    public FsmOwnerDefault gameObject;

    [Tooltip("bool for store result")]
    [RequiredField]
    public FsmBool isPlaying;

    public FsmBool EveryFrame;

    /// <summary>
    /// Found once in OnEnter and reused by OnUpdate, so the target is not looked up again while the
    /// action runs.
    /// </summary>
    GameObject go;

    public override void OnEnter()
    {
      go = Fsm.GetOwnerDefaultTarget(gameObject);

      isPlaying.Value = go.GetComponent<Animation>().isPlaying;

      if (!EveryFrame.Value)
        Finish();
    }

    public override void OnUpdate()
    {
      if (EveryFrame.Value)
        isPlaying.Value = go.GetComponent<Animation>().isPlaying;
    }
  }
}
