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

            var aa = GetNeededScale();

            // In Self space, or with no parent, the chosen vector becomes localScale directly.
            if (space == UnityEngine.Space.Self || tr.parent == null)
            {
                tr.localScale = aa;
            }
            else
            {
                // Dividing by the parent's lossyScale turns the wanted world scale into a local
                // one. Example: wanted 2 under a parent of lossy 4 gives local 0.5. A zero parent
                // axis divides by zero.
                aa.x = aa.x / tr.parent.lossyScale.x;
                aa.y = aa.y / tr.parent.lossyScale.y;
                aa.z = aa.z / tr.parent.lossyScale.z;
                tr.localScale = aa;
            }

            Finish();
        }

        private Vector3 GetNeededScale()
        {
            var b = Vector3.one;

            float num = (Camera.main.aspect);

            // Aspect is width over height, so these bands only separate portrait shapes; every
            // landscape aspect falls into the last band.
            if (num <= 0.47f)
            {
                // A zero vector means "not set". A narrow screen without iPhoneX falls back to p5,
                // even when p5 is zero too.
                if (iPhoneX.Value != Vector3.zero)
                {
                    b = iPhoneX.Value;
                }
                else
                {
                    b = p5.Value;
                }
            } 
            else if (num <= 0.57f)
            {
                // In the other bands an unset vector leaves Vector3.one.
                if (p5.Value != Vector3.zero)
                {
                    b = p5.Value;
                }
            }
            else if (num <= 0.635f)
            {
                if (p4.Value != Vector3.zero)
                {
                    b = p4.Value;
                }
            }
            else
            {
                if (pad.Value != Vector3.zero)
                {
                    b = pad.Value;
                }
            }


            return b;
        }
    }
}
