/*
 * Spawns a copy of a blob prefab one unit behind the owner along z, then shrinks the owner to zero
 * scale. The prefab is chosen by an index parsed from the owner's own name and looked up by name
 * in the shared container's blob list.
 */
using HutongGames.PlayMaker;
using SuperNumbers.Containers;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Monster_GameObject")]
	public class InstantKlyaksa : FsmStateAction
	{
		public FsmOwnerDefault gameObject;

		private GameObject _owner;
		private const string numberPathPart = "Blob_{0}";

		public override void OnEnter()
		{
			_owner = Fsm.GetOwnerDefaultTarget(gameObject);
			int neededIndex = GenerateNeededIndex();
			InstantiateBlob(neededIndex);
			_owner.transform.localScale = Vector3.zero;

			Finish();
		}

		int GenerateNeededIndex()
		{
			// The owner's name needs at least three characters. The digit at index 1 is the index,
			// multiplied by ten when index 2 is '0'. For example "N1_" gives 1, "N10" gives 10,
			// and the prefab searched for is "Blob_10".
			int returnNumber = int.Parse(_owner.name[1].ToString());
			if (_owner.name[2] == '0')
				returnNumber *= 10;
			return returnNumber;
		}

		private void InstantiateBlob(int index)
		{
			// If no blob has the formatted name, Find returns null and the Instantiate that
			// follows fails.
			GameObject blob = ContainerSingletone.instance.blobs.Find(x => x.name == string.Format(numberPathPart, index));
			blob = Object.Instantiate(blob);
			blob.transform.position = _owner.transform.position + new Vector3(0, 0, 1);
			blob.transform.rotation = _owner.transform.rotation;
			blob.SetActive(true);
		}
	}
}
