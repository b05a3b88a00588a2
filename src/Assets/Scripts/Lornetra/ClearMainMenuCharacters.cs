/*
 * PlayMaker action that, on entering its state, destroys the first child under each object in
 * persControls and then finishes at once.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace Assets.Scripts.Lornetra
{
    [ActionCategoryAttribute("Lornetra_MainMenu")]
    public class ClearMainMenuCharacters : FsmStateAction
    {
        public FsmGameObject[] persControls;

        public override void OnEnter()
        {
            DestroyChild(persControls);

            Finish();
        }

        void DestroyChild(FsmGameObject[] parents)
        {
            foreach (var parent in parents)
            {
                if (parent.Value.transform.childCount > 0)
                {
                    // Only child 0 is removed, and Unity destroys it at the end of the frame, so
                    // later children stay in place.
                    Object.Destroy(parent.Value.transform.GetChild(0).gameObject);
                }
            }
        }
    }
}
