/*
 * On entering its state, removes the HighlightingDetail component from the owner, which Unity does
 * at the end of the frame, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace MiniGames.HideAndSeek
{
    public class RemoveHighlight : FsmStateAction
    {
        public FsmOwnerDefault owner;

        public override void OnEnter()
        {
            GameObject ownerGO = Fsm.GetOwnerDefaultTarget(owner);
            DestroyComponent(ownerGO);
            Finish();
        }

        void DestroyComponent(GameObject go)
        {
            HighlightingDetail highlightEffect = go.GetComponent<HighlightingDetail>();
            Object.Destroy(highlightEffect);
        }
    }
}
