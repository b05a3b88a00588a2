/*
 * Puts the screen object into slot 2 of the tkIgnoreBounds array on bobr's
 * MonstersScrollController, then finishes.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
  [ActionCategory("Monster_GameObject")]
  public class AddTkIgnoreBounce : FsmStateAction
  {
    public FsmGameObject bobr;
    public FsmGameObject screen;

    public override void OnEnter()
    {
      bobr.Value.GetComponent<MonstersScrollController>().tkIgnoreBounds[2] = screen.Value;
      Finish();
    }
  }
}
