/*
 * Sets the owner's scale when the state is entered, then finishes at once. The new scale is one of
 * four configured vectors, chosen by the main camera's width-to-height ratio. GetNeededScale picks
 * the vector. OnEnter applies it either as the local scale or converted so the world scale matches
 * it.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Dev_Uni")]
    public class Aspect_SetScale : FsmStateAction
    {
        public FsmOwnerDefault own;
        public FsmVector3 pad, p4, p5, iPhoneX;
        public UnityEngine.Space space;

        public override void OnEnter()
        {
            var tr = Fsm.GetOwnerDefaultTarget(own).transform;

            var scale = GetNeededScale();

            // Self space, or an object with no parent, takes the vector unchanged as its local
            // scale.
            if (space == UnityEngine.Space.Self || tr.parent == null)
            {
                tr.localScale = scale;
            }
            else
            {
                // Dividing by the parent's world scale makes the child's world scale equal the
                // chosen vector. For example, a target x of 2 under a parent whose lossy x is 4
                // gives a local x of 0.5.
                scale.x = scale.x / tr.parent.lossyScale.x;
                scale.y = scale.y / tr.parent.lossyScale.y;
                scale.z = scale.z / tr.parent.lossyScale.z;
                tr.localScale = scale;
            }

            Finish();
        }

        private Vector3 GetNeededScale()
        {
            var scale = Vector3.one;

            float aspect = Camera.main.aspect;

            // The narrowest screens are checked first. An aspect of at most 0.47 uses iPhoneX, up
            // to 0.57 uses p5, up to 0.635 uses p4, and anything wider uses pad. Example: 0.56
            // selects p5.
            if (aspect <= 0.47f)
            {
                // A zero vector counts as unset. In the lower ranges that leaves Vector3.one, but
                // here p5 is taken as it is.
                if (iPhoneX.Value != Vector3.zero)
                {
                    scale = iPhoneX.Value;
                }
                else
                {
                    scale = p5.Value;
                }
            } 
            else if (aspect <= 0.57f)
            {
                if (p5.Value != Vector3.zero)
                {
                    scale = p5.Value;
                }
            }
            else if (aspect <= 0.635f)
            {
                if (p4.Value != Vector3.zero)
                {
                    scale = p4.Value;
                }
            }
            else
            {
                if (pad.Value != Vector3.zero)
                {
                    scale = pad.Value;
                }
            }


            return scale;
        }
    }
}
