/*
 * Sets up three numbered characters and their shadows for a target number. Both parents are
 * shifted vertically by camera height, a random triple is drawn from a fixed table, and a shadow
 * prefab for each value is cloned at the right, centre and left slots. The shadows are published
 * through the FSM outputs, then a drawing character matching each is cloned at the same slot and
 * its FSM started.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HutongGames.PlayMaker;
using SuperNumbers.Containers;
using UnityEngine;

namespace MiniGames.HideAndSeek
{
    [ActionCategory("SuperNumbers_MiniGames")]
    public class AdaptiveInitializator : FsmStateAction
    {
        public FsmInt neededNumber;

        public FsmVector3 neededScale;

        public FsmGameObject charactersParent;
        public FsmGameObject shadowParent;
        public FsmGameObject shadowsPredefine;

        public FsmGameObject firstNumber;
        public FsmGameObject secondNumber;
        public FsmGameObject thirdNumber;
        
        private List<CharacterModel> characterList;

        public override void OnEnter()
        {
            // A camera above y 50 lifts both parents to local y 128, otherwise 0; sharing the
            // offset keeps shadows and characters aligned.
            var yOffset = (Camera.main.transform.position.y > 50) ? 128.0f : 0.0f;
            var localPosition = charactersParent.Value.transform.localPosition;
            localPosition.y = yOffset;
            charactersParent.Value.transform.localPosition = localPosition;

            var shadowLocalPosition = shadowParent.Value.transform.localPosition;
            shadowLocalPosition.y = yOffset;
            shadowParent.Value.transform.localPosition = shadowLocalPosition;

            GenerateListCharacters();

            // List order is right, centre, left: pattern (1, 2, 3) puts the shadow for 3 in
            // firstNumber on the right and the one for 1 in thirdNumber on the left.
            firstNumber.Value = characterList[0].characterObj;
            secondNumber.Value = characterList[1].characterObj;
            thirdNumber.Value = characterList[2].characterObj;

            CreateCharacter(firstNumber.Value.name, charactersParent.Value.transform, characterList[0].localPosition);
            CreateCharacter(secondNumber.Value.name, charactersParent.Value.transform, characterList[1].localPosition);
            CreateCharacter(thirdNumber.Value.name, charactersParent.Value.transform, characterList[2].localPosition);
            Finish();
        }

        private void GenerateListCharacters()
        {
            characterList = new List<CharacterModel>();

            // With orthographicSize 400 and aspect 1.5, height is 250 and width 600, giving slots
            // at x 375, 0 and -375, y -156.25, and z 4000, 2000 and 0.
            var height = Camera.main.orthographicSize - 150;
            var width = Camera.main.orthographicSize * Camera.main.aspect;

            var currentPattern = GetNeededPattern(neededNumber.Value);
            SaveCharacterParams(GetNeededShadowPredefine(currentPattern.z),
                new Vector3(width / 1.6f, -height / 1.6f, 4000));
            SaveCharacterParams(GetNeededShadowPredefine(currentPattern.y), new Vector3(0, -height / 1.6f, 2000));
            SaveCharacterParams(GetNeededShadowPredefine(currentPattern.x),
                new Vector3(-width / 1.6f, -height / 1.6f, 0));
        }

        private GameObject GetNeededShadowPredefine(float initialNumber)
        {
            // The value is a 1-based child index into shadowsPredefine, so 1 picks child 0; 0 or a
            // value above the child count throws.
            var number = Convert.ToInt32(initialNumber);

            var shadow = shadowsPredefine.Value.transform.GetChild(number - 1).gameObject;
            shadow = MonoBehaviour.Instantiate(shadow);
            shadow.name = shadow.name.Replace("(Clone)", string.Empty);
            // Without a shadow parent the error is logged and the clone is still returned,
            // unparented.
            if (shadowParent.Value) shadow.transform.SetParent(shadowParent.Value.transform);
            else Debug.LogError(Name + " Something went wrong!");
            return shadow;
        }

        
        /// <summary>
        /// Every triple in the table contains the requested number. Random.Range excludes its upper
        /// bound, so each listed triple is equally likely; a number outside 1 to 10 leaves the list
        /// empty and indexing it throws.
        /// </summary>
        private Vector3 GetNeededPattern(int initialNumber)
        {
            var pattern = Vector3.one;

            var list = new List<Vector3>();
            switch (initialNumber)
            {
                case 1:
                    list.Add(new Vector3(1, 1, 1));
                    break;

                case 2:
                    list.Add(new Vector3(1, 1, 2));
                    list.Add(new Vector3(1, 2, 2));
                    list.Add(new Vector3(2, 2, 2));
                    break;

                case 3:
                    list.Add(new Vector3(1, 2, 3));
                    list.Add(new Vector3(3, 2, 1));
                    list.Add(new Vector3(3, 3, 3));
                    break;

                case 4:
                    list.Add(new Vector3(2, 3, 4));
                    list.Add(new Vector3(4, 3, 2));
                    break;

                case 5:
                    list.Add(new Vector3(1, 3, 5));
                    list.Add(new Vector3(3, 4, 5));
                    list.Add(new Vector3(5, 5, 5));
                    break;

                case 6:
                    list.Add(new Vector3(2, 4, 6));
                    list.Add(new Vector3(4, 5, 6));
                    break;

                case 7:
                    list.Add(new Vector3(5, 6, 7));
                    list.Add(new Vector3(3, 5, 7));
                    list.Add(new Vector3(1, 4, 7));
                    break;

                case 8:
                    list.Add(new Vector3(6, 7, 8));
                    list.Add(new Vector3(4, 6, 8));
                    list.Add(new Vector3(2, 4, 8));
                    break;

                case 9:
                    list.Add(new Vector3(3, 6, 9));
                    list.Add(new Vector3(7, 8, 9));
                    list.Add(new Vector3(5, 7, 9));
                    break;

                case 10:
                    list.Add(new Vector3(8, 9, 10));
                    list.Add(new Vector3(4, 7, 10));
                    list.Add(new Vector3(6, 8, 10));
                    break;
            }

            pattern = list[UnityEngine.Random.Range(0, list.Count)];
            return pattern;
        }
        
        private void SaveCharacterParams(GameObject character, Vector3 position)
        {
            // characterObj is assigned first, so the position and scale setters move the shadow
            // clone itself, and a name containing "4" shifts it 56 to the right; the stored
            // position includes that shift.
            characterList.Add(new CharacterModel
            {
                characterObj = character,
                localPosition = position,
                localScale = neededScale.Value,
            });
        }

        private void CreateCharacter(string name, Transform parent, Vector3 position)
        {
            // A shadow named "X_PERS_CONTROL" selects the container entry "X_Pers_Drawing"; the
            // clone is that entry's first child, and with no match Find returns null so the next
            // access throws.
            var neededName = name.Replace("_PERS_CONTROL", "_Pers_Drawing");
            var character = ContainerSingletone.instance.characters.Find(x => x.name == neededName).transform.GetChild(0);
            character = MonoBehaviour.Instantiate(character.gameObject).transform;
            character.SetParent(parent);
            character.localScale = neededScale.Value;
            character.localPosition = position;
            character.name = character.name.Replace("(Clone)", string.Empty);

            // The number FSM is enabled before "go" is sent to that same child; SendEvent itself
            // does not check for a missing FSM.
            var numberFsm = character.GetChild(0).GetComponent<PlayMakerFSM>();
            if(numberFsm) numberFsm.enabled = true;

            // Positions here already carry the model's 56 shift for shadow names with "4"; this
            // adds 10 more when the clone's own name contains "4".
            if (character.name.Contains("4"))
                character.localPosition += new Vector3(10, 0, 0);

            MgUnityExtension.FindChild(character.gameObject, "LoaderTexScenarForBox").SetActive(true);
            SendEvent("go", character.GetChild(0).gameObject);
        }

        private void SendEvent(string eventName, GameObject gameObject)
        {
            var fsm = gameObject.GetComponent<PlayMakerFSM>();
            fsm.SendEvent(eventName);
        }
    }
}
