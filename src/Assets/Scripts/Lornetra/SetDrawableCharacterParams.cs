/*
 * A PlayMaker action that, on entering its state, writes one of two fixed sets of position, scale
 * and head-offset values into FSM variables for later actions to read, chosen by the main camera's
 * aspect ratio, and then finishes at once.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace Assets.Scripts.Lornetra
{
    [ActionCategory("Lornetra_Firstlevel")]
    public class SetDrawableCharacterParams : FsmStateAction
    {
        public FsmFloat neededAspect;
        public FsmVector3 storeScale;
        public FsmVector3 storePosition;
        public FsmVector3 toScale;
        public FsmVector3 toMove;
        public FsmFloat headOffset;
        public FsmFloat resetHeadOffset;

        private const int zPos = 5000;

        public override void OnEnter()
        {
            // Only an aspect strictly above the threshold takes the larger scale and smaller head
            // offset; an aspect exactly equal to it falls to the else branch.
            if (Camera.main.aspect > neededAspect.Value)
            {
                storePosition.Value = new Vector3(0, -130, zPos);
                storeScale.Value = new Vector3(0.9f, 0.9f, 1f);

                toScale.Value = new Vector3(1.35f, 1.35f, 1);
                toMove.Value = new Vector3(0, -12, zPos);
                headOffset.Value = 30;
                resetHeadOffset.Value = -30;
            }
            else
            {
                storePosition.Value = new Vector3(0, -130, zPos);
                storeScale.Value = new Vector3(0.9f, 0.9f, 1f);

                toScale.Value = new Vector3(0.9f, 0.9f, 1);
                toMove.Value = new Vector3(0, -150, zPos);
                headOffset.Value = 100;
                resetHeadOffset.Value = -100;
            }

            Finish();
        }
    }
}
