using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
	/// Gets the Child of a GameObject by Index.
	/// E.g., O to get the first child.
	/// HINT: Use this with an integer variable to iterate through children.
	/// </summary>
	[ActionCategory("Monster_GameObject")]
    [Tooltip("Gets the Child of a GameObject by Index.\n" +
                    "E.g., O to get the first child. " +
                    "HINT: Use this with an integer variable to iterate through children.")]
    public class GetChildNumNum : FsmStateAction
    {
        [RequiredField]
        [Tooltip("The GameObject to search.")]
        public FsmOwnerDefault gameObject;

        [RequiredField]
        [Tooltip("The index of the child to find.")]
        public FsmInt[] childIndexes;

        [RequiredField]
        [UIHint(UIHint.Variable)]
        [Tooltip("Store the child in a GameObject variable.")]
        public FsmGameObject store;

        public override void OnEnter()
        {
            store.Value = DoGetChildNum(Fsm.GetOwnerDefaultTarget(gameObject));

            Finish();
        }

        private GameObject DoGetChildNum(GameObject go)
        {
            foreach (var childIndex in childIndexes)
            {
                go = go.transform.GetChild(childIndex.Value % go.transform.childCount).gameObject;
            }

            return go;
        }
    }
}
