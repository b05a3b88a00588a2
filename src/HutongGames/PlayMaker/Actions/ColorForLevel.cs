/*
 * Tints the owner's renderer material with one of eleven preset colours picked by Num, then
 * finishes. Colors builds each colour from four parallel tables.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Monster_Color")]
    [Tooltip("Verification is anim plaing")]
    public class ColorForLevel : FsmStateAction
    {
        [RequiredField]
        [Tooltip("The GameObject Clicked")]
        public FsmOwnerDefault gameObject;
        [RequiredField]
        [Tooltip("bool for store result")]
        public FsmInt Num;

        private Color Color;
        private GameObject go;
        /// <summary>
        /// Four parallel tables on a 0 to 255 scale, one column per colour. Num indexes them, so
        /// only 0 to 10 are valid, and entry 0 is fully transparent.
        /// </summary>
        float[] r = { 0, 225, 251, 26, 8, 255, 255, 255, 188, 83, 000 };
        float[] g = { 0, 015, 075, 251, 091, 008, 202, 058, 255, 000, 202 };
        float[] b = { 0, 202, 007, 007, 255, 137, 003, 000, 000, 255, 255 };
        float[] a = { 0, 215, 222, 222, 222, 183, 183, 224, 224, 192, 202 };

        public Color Colors(int n)
        {

            // The float tables keep the division fractional, giving components in the 0 to 1 range
            // that Color expects.
            return new Color(r[n] / 255, g[n] / 255, b[n] / 255, a[n] / 255);
        }

        // Code that runs on entering the state.
        public override void OnEnter()
        {
            // Any exception, such as a missing target or renderer or a Num outside 0 to 10, is
            // swallowed. The colour is left unchanged and the action still finishes.
            try
            {
                go = Fsm.GetOwnerDefaultTarget(gameObject);
                go.GetComponent<Renderer>().material.color = Colors(Num.Value);
            }
            catch(System.Exception)
            {
            }
            Finish();
        }
    }
}
