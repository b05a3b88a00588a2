/*
 * Poses the owner's legacy Animation at a chosen time of one clip without leaving the clip
 * playing. It can run once or every frame, optionally reversed or normalized.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
  [ActionCategory("Caltavel_UniAction")]
  public class Caltavel_SetAnimTime : FsmStateAction
  {
    public FsmOwnerDefault owner;
    [UIHint(UIHint.Animation)]
    public FsmString animName;
    public FsmFloat animTime;
    public FsmBool normallize;
    public FsmBool everyFrame;
    public FsmBool revertTime;

    GameObject go;
    string name;
    bool norm;
    bool every;
    bool rev;

    /// <summary>
    /// Called only in OnEnter. Owner, clip name and flags are fixed for the whole run, while
    /// animTime is reread on every update.
    /// </summary>
    public void RebaseVar()
    {
      go = Fsm.GetOwnerDefaultTarget(owner);
      name = animName.Value;
      norm = normallize.Value;
      every = everyFrame.Value;
      rev = revertTime.Value;
    }

    public void SetAnimTime()
    {
      float t = animTime.Value;
      // Reversing counts from the end. Normalized 0.25 becomes 0.75. Unnormalized, a 2-second clip
      // at 0.5 becomes 1.5.
      if (rev)
      {
        if (norm)
          t = 1 - t;
        else
          t = go.GetComponent<Animation>().GetClip(name).length - t;
      }
      // A normalized time is turned into seconds. For example, 0.75 on a 2-second clip gives 1.5.
      if (norm)
        t *= go.GetComponent<Animation>().GetClip(name).length;

      // The state is enabled only around Sample, so the pose is applied but the clip does not
      // advance by itself afterward.
      go.GetComponent<Animation>()[name].time = t;
      go.GetComponent<Animation>()[name].enabled = true;
      go.GetComponent<Animation>().Sample();
      go.GetComponent<Animation>()[name].enabled = false;
    }

    public override void OnEnter()
    {
      RebaseVar();
      SetAnimTime();

      if (!every)
        Finish();
    }

    public override void OnUpdate()
    {
      SetAnimTime();
    }

  }
}
