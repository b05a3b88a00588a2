/*
 * Places tinted silhouette copies of a character on a set of spawn points, one every 0.3 seconds.
 * On entry it clones the given object and bakes the renderer nested three levels deep into a new
 * object through the shared baker. It then gives that object a silhouette-shader material and
 * parks it at 3000 on every axis as a template. A coroutine clones the template under the
 * spawn-point children named "1" to "N", where N is currentPlayableNumber, and destroys the
 * template after the last clone. Finish is called right after the coroutine is started.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using SuperNumbers.Helper;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Monster_GameObject")]
	[Tooltip("Verification Correct Number Click")]
	public class InstantShadow : FsmStateAction
	{ 
		[RequiredField]
		[Tooltip("The GameObject With All Other GObjs")]
		public FsmGameObject neededGo;
		public FsmInt currentPlayableNumber;

		public Transform foodSpawnpoints;

		private const string shaderName = "Custom/SiluetteShader";
		private const string partOfBakedCharacterName = "_RendererImage";
		public override void OnEnter()
		{
			List<GameObject> container = GetListByContainer(foodSpawnpoints);
			// Only values 1 to 10 give a pattern. Any other value gives an empty list, so the
			// coroutine loop never runs and the parked template is left in place.
			List<int> pattern = GetCorrectPositionPattern(currentPlayableNumber.Value);

			GameObject neededCharacter = GetBakedCharacter(neededGo.Value);
			neededCharacter.transform.position = Vector3.one * 3000;	
			StartCoroutine(LazyCreator(neededCharacter, container, pattern));

			Finish();
		}

		private IEnumerator LazyCreator(GameObject neededCharacter, List<GameObject> container, List<int> pattern)
		{
			// Each clone is named from its position, for example i = 0 gives "1thShadow". It is
			// parented to its spawn point, scaled 1.1 on x and y, and set to local z = -250, since
			// Vector3.back is (0,0,-1).
			for (int i = 0; i <= pattern.Count - 1; i++)
			{
				GameObject shadow = Object.Instantiate(neededCharacter);
				shadow.name = i + 1 + "thShadow";
				shadow.transform.parent = GetNeededParent(pattern[i], container);
				shadow.transform.localScale = new Vector3(1.1f, 1.1f, 1);
				shadow.transform.localPosition = Vector3.back * 250;
				shadow.SetActive(true);

				// The template is destroyed only after the wait on the final iteration, so every
				// clone has been made from it first.
				yield return new WaitForSeconds(0.3f);
				if( i == pattern.Count - 1)
					Object.Destroy(neededCharacter);
			}
		}

		private GameObject GetBakedCharacter(GameObject neededCharacter)
		{
			GameObject bakedCopy = Object.Instantiate(neededCharacter);
			bakedCopy.transform.localPosition = Vector3.back;
			bakedCopy.SetActive(true);

			// Expects a hierarchy at least three levels deep under the first children; a shallower
			// object makes GetChild throw.
			Transform charRenderer = bakedCopy.transform.GetChild(0).GetChild(0).GetChild(0);

			UnityEngine.Rendering.SortingGroup sortingGroup = charRenderer.GetComponent<UnityEngine.Rendering.SortingGroup>();
			// DestroyImmediate removes the SortingGroup at once, whereas Destroy would defer
			// removal to the end of the frame, after the bake call below.
			if ( sortingGroup)
				Object.DestroyImmediate(sortingGroup);

			GameObject bakedCharacter = BakeAndCloneObject.Instance.BakeCharacter(charRenderer.gameObject);

			// Only the temporary copy is destroyed; the baked object returned by the baker is
			// separate and is what gets returned.
			Object.Destroy(bakedCopy);

			return GetCharacterWithSilhouetteMaterial(bakedCharacter);
		}

		private GameObject GetCharacterWithSilhouetteMaterial(GameObject bakedCharacter)
		{
			Renderer mainRenderer = bakedCharacter.GetComponent<Renderer>();
			Texture mainTexture = mainRenderer.material.mainTexture;
			// A blue-grey tint at half alpha, applied through the material's color.
			Color color = new Color(0.365f, 0.455f, 0.67f, 0.5f);

			Material mat = new Material (Shader.Find (shaderName)){
				color = new Color(color.r, color.g, color.b, color.a),
				mainTexture = mainTexture,
			};
			// The character's own texture is bound both as the main texture and as the shader's
			// "_AlphaMap" property.
			mat.SetTexture ("_AlphaMap", mainTexture);
			mainRenderer.material = mat;

			return bakedCharacter;
		}

		private List<int> GetCorrectPositionPattern(int index)
		{
			List<int> retPattern = new List<int>();
			switch (index){
			case 1:
				retPattern = new List<int>{ 0 };
				break;
			case 2:
				retPattern = new List<int>{ 0, 1 };
				break;
			case 3:
				retPattern = new List<int>{ 0, 1, 2 };
				break;
			case 4:
				retPattern = new List<int>{ 0, 1,2,3 };
				break;
			case 5:
				retPattern = new List<int>{ 0, 1,2,3,4 };
				break;
			case 6:
				retPattern = new List<int>{ 0, 1,2,3,4,5 };
				break;
			case 7:
				retPattern = new List<int>{ 0, 1,2,3,4,5,6 };
				break;
			case 8:
				retPattern = new List<int>{ 0, 1,2,3,4,5,6,7 };
				break;
			case 9:
				retPattern = new List<int>{ 0, 1,2,3,4,5,6,7,8 };
				break;
			case 10:
				retPattern = new List<int>{ 0, 1,2,3,4,5,6,7,8,9 };
				break;
			}

			return retPattern;
		}

		private List<GameObject> GetListByContainer(Transform parent)
		{
			List<GameObject> retObjects = new List<GameObject>();

			foreach (Transform t in parent)
				retObjects.Add(t.gameObject);

			return retObjects;
		}

		private Transform GetNeededParent(int index, List<GameObject> container)
		{
			// Spawn points are matched by name, so index 0 looks for a child named "1". A missing
			// name makes Find return null and the .transform access throw.
			GameObject neededObj = container.Find(x => x.name == (index + 1).ToString());
			return neededObj.transform;
		}
	}
}
