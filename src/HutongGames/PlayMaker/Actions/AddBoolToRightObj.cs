/*
 * Sorts the clicked object by the number at the start of its name. If that number equals
 * CorrectNum, it gets an "R" prefix and moves under CorrectGObjParent; otherwise it gets an "N"
 * prefix and moves under InCorrectGObjParent.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
  [ActionCategory("Monster_Logic")]
  [Tooltip("Script that assign right/unright bool to obj")]
  public class AddBoolToRightObj : FsmStateAction
  {
    [RequiredField]
    [Tooltip("The GameObject Clicked")]
    public FsmOwnerDefault gameObject;

    [RequiredField]
    [Tooltip("The Correct Number")]
    public FsmInt CorrectNum;
    [RequiredField]
    [Tooltip("The Correct GObj Parent")]
    public FsmGameObject CorrectGObjParent;
    [RequiredField]
    [Tooltip("The InCorrect GObj Parent")]
    public FsmGameObject InCorrectGObjParent;

    public override void OnEnter()
    {
      GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);

      // The first character must be a digit, or int.Parse throws. For example, "7Pear" gives 7.
      // The name also needs at least two characters because of the check below.
      int Num = int.Parse(string.Empty+go.name[0]);
      // A '0' in the second place is read as 10. For example, "10Pear" first parses as 1 and is
      // then set to 10.
      if (go.name[1]=='0')
      {
        Num = 10;
      }
      bool CorrectAnswer = Num == CorrectNum.Value;

      if (CorrectAnswer)
      {
        go.name = "R" + go.name;
        go.transform.parent = CorrectGObjParent.Value.transform;
      }
      else
      {
        go.name = "N" + go.name;
        go.transform.parent = InCorrectGObjParent.Value.transform;
      }
      Finish();
    }
  }
}
