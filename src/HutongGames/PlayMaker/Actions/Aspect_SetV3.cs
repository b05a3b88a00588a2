/*
 * Stores one of four configured vectors in a variable when the state is entered, then finishes.
 * The vector is chosen by the main camera's width-to-height ratio. The narrowest range ends at
 * 0.51; wider screens go to p5 up to 0.57, p4 up to 0.635, and pad beyond that.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Dev_Uni")]
    public class Aspect_SetV3 : FsmStateAction
    {
        public FsmVector3 pad, p4, p5, iPhoneX;

        public FsmVector3 store;
               
        public override void OnEnter()
        {

            float aspect = Camera.main.aspect;
            if (aspect < 1f)
            {
                aspect = 1f / aspect;
            }

            store.Value = GetNeededValue();

            Finish();
        }

        private Vector3 GetNeededValue()
        {
            // Returned when the chosen range's vector is zero, which counts as unset. The
            // narrowest range instead falls back to p5 even if p5 is zero. Example: aspect 0.5
            // with iPhoneX at zero yields p5.
            var neededValue = Vector3.one;

            float aspect = Camera.main.aspect;

            if (aspect <= 0.51f)
            {
                if (iPhoneX.Value != Vector3.zero)
                {
                    neededValue = iPhoneX.Value;
                }
                else
                {
                    neededValue = p5.Value;
                }
            }
            else if (aspect <= 0.57f)
            {
                if (p5.Value != Vector3.zero)
                {
                    neededValue = p5.Value;
                }
            }
            else if (aspect <= 0.635f)
            {
                if (p4.Value != Vector3.zero)
                {
                    neededValue = p4.Value;
                }
            }
            else
            {
                if (pad.Value != Vector3.zero)
                {
                    neededValue = pad.Value;
                }
            }


            return neededValue;
        }
    }
}
