/*
 * On entering its state, gives the owner's direct children z positions 0, 2000, 4000 and so on in
 * hierarchy order, leaving x and y unchanged, then finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace Lornetra.HideAndSeekGame
{
    [ActionCategoryAttribute("Lornetra_Misc")]
    public class ResolvePosition : FsmStateAction
    {
        public FsmOwnerDefault owner;

        public override void OnEnter()
        {
            ReinitPositions();

            Finish();
        }

        void ReinitPositions()
        {
            GameObject ownerGO = Fsm.GetOwnerDefaultTarget(owner);

            int zPos = 0;

            foreach (Transform child in ownerGO.transform)
            {
                Vector3 pos = child.localPosition;
                pos.z = zPos;
                zPos += 2000;
                child.localPosition = pos;
            }
        }
    }
}
