/*
 * Stores the child of ParentGO nearest to the owner in StoreGO. The distance can skip any axis
 * whose flag is off.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
  [ActionCategory("Monster_GameObject")]
  public class CaltavelGetNearestChild : FsmStateAction
  {
    public FsmOwnerDefault gameObject;
    public FsmGameObject ParentGO;
    public FsmGameObject StoreGO;
    GameObject go;
    GameObject parentGo;
    Vector3 pos;
    Vector3 childPos;
    public FsmBool X = true;
    public FsmBool Y = true;
    public FsmBool Z = true;
    public override void OnEnter()
    {

      go = Fsm.GetOwnerDefaultTarget(gameObject);
      parentGo = ParentGO.Value;
      pos = go.transform.position;
      // Children 99999 or more units away are never chosen. If ParentGO has no children, StoreGO
      // keeps its old value.
      float min_dist = 99999;

      for (int i = 0; i < parentGo.transform.childCount; i++)
      {
        GameObject child = parentGo.transform.GetChild(i).gameObject;
        childPos = child.transform.position;
        float dx = childPos.x - pos.x;
        float dy = childPos.y - pos.y;
        float dz = childPos.z - pos.z;
        // Zeroing a disabled axis ignores it. For example, with Z off, depth differences do not
        // count.
        if (!X.Value)
          dx = 0;
        if (!Y.Value)
          dy = 0;
        if (!Z.Value)
          dz = 0;
        float cur_dist = Mathf.Sqrt(dx * dx + dy * dy + dz * dz);
        // Strict less-than keeps the first of several equally near children.
        if (cur_dist < min_dist)
        {
          StoreGO.Value = child;
          min_dist = cur_dist;
        }
      }
      Finish();
    }
  }
}
