/*
 * On entering its state, tints the target object's own material instance a fixed translucent blue,
 * then finishes; the object must have a Renderer.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace MiniGames.HideAndSeek
{
    public class FixShadowColor : FsmStateAction
    {
        public FsmOwnerDefault owner;

        public override void OnEnter()
        {
            var obj = Fsm.GetOwnerDefaultTarget(owner);
            ChooseColor(obj.transform);
            Finish();
        }

        private void ChooseColor(Transform transform)
        {
            transform.gameObject.GetComponent<Renderer>().material.color =
                new Color(0, 0.41960785f, 0.7137255f, 0.40392157f);
        }
    }
}
