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

            // This inverted aspect is never used; the band lookup below reads the raw aspect
            // again.
            float num = Camera.main.aspect;
            if (num < 1f)
            {
                num = 1f / num;
            }

            var vector3 = GetNeededScale();
            store.Value = vector3;

            Finish();
        }

        private Vector3 GetNeededScale()
        {
            var b = Vector3.one;

            float num = (Camera.main.aspect);

            // A zero vector counts as unset: the first band falls back to p5, the others keep
            // Vector3.one.
            if (num <= 0.51f)
            {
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
