/*
 * Uses the owner's name to find matching direct children of parent. It sends the "TakingComponent"
 * event to the PlayMakerFSM on the first child of each match.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace MiniGames.HideAndSeek {

    [ActionCategoryAttribute("SuperNumbers_MiniGames")]
    public class SendHintEvent : FsmStateAction {
        string _eventName = "TakingComponent";
        public FsmOwnerDefault owner;

        public FsmGameObject parent;

        public override void OnEnter()
        {
            string componentName = Fsm.GetOwnerDefaultTarget(owner).name;

            Finding(componentName, parent.Value);
            Finish();
        }

        void Finding(string name, GameObject parent)
        {
            foreach(Transform child in parent.transform)
            {
                // Contains matches substrings, so an owner named "1" also matches a child named
                // "10".
                if (child.name.Contains(name))
                {
                    SendEvent(child.gameObject);
                }
            }
        }

        void SendEvent(GameObject go)
        {
            GameObject picture = go.transform.GetChild(0).gameObject;
            picture.GetComponent<PlayMakerFSM>().SendEvent(_eventName);
        }
    }
}
