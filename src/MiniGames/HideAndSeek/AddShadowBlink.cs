/*
 * On entering its state, adds a HighlightingDetail to the target object only when none is present,
 * so re-entering never stacks a second pulse, then finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace MiniGames.HideAndSeek
{
    public class AddShadowBlink : FsmStateAction
    {
        public FsmOwnerDefault owner;

        public override void OnEnter()
        {
            var obj = Fsm.GetOwnerDefaultTarget(owner);
            AddBlink(obj.transform);
            Finish();
        }

        private void AddBlink(Transform transform)
        {
            var hasBlink = transform.GetComponent<HighlightingDetail>();
            if (!hasBlink)
                transform.gameObject.AddComponent<HighlightingDetail>();
        }
    }
}
