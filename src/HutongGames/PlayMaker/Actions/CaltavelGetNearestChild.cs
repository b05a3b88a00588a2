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
    GameObject go1;
    Vector3 pos;
    Vector3 pos1;
    public FsmBool X = true;
    public FsmBool Y = true;
    public FsmBool Z = true;
    public override void OnEnter()
    {

      go = Fsm.GetOwnerDefaultTarget(gameObject);
      go1 = ParentGO.Value;
      pos = go.transform.position;
      // Any child farther than 99999 units is never picked, and with no children StoreGO keeps its
      // old value.
      float min_dist = 99999;

      for (int i = 0; i < go1.transform.childCount; i++)
      {
        GameObject t = go1.transform.GetChild(i).gameObject;
        pos1 = t.transform.position;
        float dx = pos1.x - pos.x;
        float dy = pos1.y - pos.y;
        float dz = pos1.z - pos.z;
        // Disabled axes are dropped, so distance is measured only in the chosen plane or line.
        if (!X.Value)
          dx = 0;
        if (!Y.Value)
          dy = 0;
        if (!Z.Value)
          dz = 0;
        // Strict comparison keeps the first child on ties.
        float cur_dist = Mathf.Sqrt(dx * dx + dy * dy + dz * dz);
        if (cur_dist < min_dist)
        {
          StoreGO.Value = t;
          min_dist = cur_dist;
        }
      }
      Finish();
    }
  }
}
