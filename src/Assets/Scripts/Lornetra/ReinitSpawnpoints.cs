/*
 * Scrubs the owner's animation from the horizontal position of GOWithBobruyskScript and, whenever
 * that position moves into another slot of width Length, turns the carousel of characters by one
 * spawn point. Each frame OnUpdate negates the object's x and compares its slot with last frame's
 * through GetNum. On a change it shifts characters with MoveCharacters, then sets the clip time
 * through RecountTime and SetAnimTime. New names come from the static charCollection that
 * SpawnpointInitialization fills, so that action must run before this one enters. A
 * language-change listener is added on enter and removed on exit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;
using MTK.Services.CrossPromotion;
using Beldero.Utils;
using JalroVia.Carousel;

namespace Assets.Scripts.Lornetra
{
    [ActionCategoryAttribute("Monster_Transform")]
    public class ReinitSpawnpoints : FsmStateAction
    {
        public FsmOwnerDefault GOWithAnim;
        [UIHint(UIHint.Animation)]
        public FsmString animName;

        public FsmGameObject GOWithBobruyskScript;

        public GameObject[] spawnPoints;
        public FsmInt Length;

        /// <summary>
        /// When true, OnEnter starts _lastPos at the current position, so the first update sees no
        /// slot change. Otherwise _lastPos keeps its earlier value, 0 at first.
        /// </summary>
        public FsmBool dontneedtosdwig = false;

        float _pos;
        float _lastPos;
        float _time;
        float _length;
        Animation _anim;
        AnimationState _state;

        GameObject _goAnim;
        GameObject _goBobr;

        List<string> charCollection = new List<string>();

        public override void OnEnter()
        {
            charCollection = SpawnpointInitialization.charCollection;

            _goAnim = Fsm.GetOwnerDefaultTarget(GOWithAnim);

            _goBobr = GOWithBobruyskScript.Value;
            _anim = _goAnim.GetComponent<Animation>();
            _state = _anim[animName.Value];
            _length = _state.length;

            if (dontneedtosdwig.Value)
            {
                _lastPos = -_goBobr.transform.position.x;
            }

            Messenger.AddListener(SendLangChangedEvent.langChangedMsg, OnLangChangedMsg);
        }

        public override void OnExit()
        {
            if (Messenger.eventTable.ContainsKey(SendLangChangedEvent.langChangedMsg))
                Messenger.RemoveListener(SendLangChangedEvent.langChangedMsg, OnLangChangedMsg);
                
        }

        public override void OnUpdate()
        {
            _pos = -_goBobr.transform.position.x;

            if (GetNum(_pos, Length.Value) != GetNum(_lastPos, Length.Value))
            {
                // A falling position shifts characters towards higher spawn points and fills point
                // 0 with the entry before. A rising one shifts them towards point 0 and fills the
                // last point with the entry after. The fixed indices 1, 4 and 5 need at least six
                // spawn points.
                if (_pos < _lastPos)
                {
                    MoveCharacters(true, 0, spawnPoints.Length - 1, 5); // last spawnPoint is temp for posible action.
                }
                else
                {
                    MoveCharacters(false, spawnPoints.Length - 1, 0, 0);
                }

                for (int i = 0; i < spawnPoints.Length; i++)
                {
                    spawnPoints[i].transform.localScale = new Vector3(0.6f, 0.6f, 1f);
                    spawnPoints[i].transform.localPosition = new Vector3(4f, 455f, 300f);
                }
            }



            RecountTime();
            SetAnimTime();

            _lastPos = _pos;
        }

        void MoveCharacters(bool isFirstPos, int newIndex, int oldIndex, int tempCharacter)
        {
            // The spawn point at tempCharacter must hold a child, or GetChild throws. That child
            // is cleared away before the shift moves a neighbour onto its point.
            GameObject characterForDestroy = spawnPoints[tempCharacter].transform.GetChild(0).gameObject;

            DestroyTempCharacter(characterForDestroy);

            ChangeParent(isFirstPos);

            // After the shift, point 1 (or 4) holds the character that sat next to the freed end.
            // Its name, without "_PERS_CONTROL", picks the neighbouring entry to create.
            GameObject currentChar = isFirstPos == false ? spawnPoints[4] : spawnPoints[1];
            string newCharName = GetCorrectName(isFirstPos, currentChar.transform.GetChild(0).name.Replace("_PERS_CONTROL", String.Empty));
            GameObject newChar = CarouselLogic.instance.InstanitateCharacter(newCharName);
            CarouselLogic.instance.SetTransformParams(newChar, spawnPoints[newIndex].transform, true);
        }

        void DestroyTempCharacter(GameObject character)
        {
            if (!character)
                return;

            // "_Pool" is tested before "_Icon" because pooled icon copies carry both in their
            // names. They go back, hidden, under the pool container instead of being destroyed.
            if (character.name.Contains("_Pool") == true)
            {
                var iconCopy = character.GetComponent<PromoIconCopy>();
                if (iconCopy)
                    iconCopy.SetParent(CarouselLogic.instance.numberPoolObjContainer.transform, false);

                character.SetActive(false);
            }
            else if(character.name.Contains("_Icon") == true)
            {
                var iconCopy = character.GetComponent<PromoIconCopy>();
                if (iconCopy)
                    iconCopy.DestroyThisCopy();

                character = null;
            }
            else if(CarouselLogic.instance.charactersObjectPool.Count >= 10 && character.name.Contains("_PERS_CONTROL") == false)
            {
                // Past the earlier checks, once the pool holds at least ten objects, a character
                // without "_PERS_CONTROL" in its name is hidden, put under the pool container and
                // reset to "PERS_0" on its first child. Anything else is destroyed.
                character.SetActive(false);
                character.transform.SetParent(CarouselLogic.instance.numberPoolObjContainer.transform);

                Anim.PlayWithSound(character.transform.GetChild(0).gameObject, "PERS_0", 1f, false, WrapMode.Default, 1f);
            }
            else
                UnityEngine.Object.Destroy(character);
        }

        string GetCorrectName(bool isFirstPos, string prevName)
        {
            string newName = String.Empty;
            // Pooled and cloned names are reduced to the bare list entry before lookup. Going back
            // from the first entry wraps to the last, and going forward from the last wraps to the
            // first: with "1" to "10", back from "1" gives "10" and forward from "10" gives "1".
            prevName = prevName.Replace("(Clone)", String.Empty);
            prevName = prevName.Replace("_Pool", String.Empty);

            if (isFirstPos == true)
            {
                int index = charCollection.FindIndex(x => x == prevName);
                if (index == 0)
                    index = charCollection.Count;
                newName = charCollection[index - 1];
            }
            else
            {
                int index = charCollection.FindIndex(x => x == prevName);
                if (index == charCollection.Count - 1)
                    index = -1;
                newName = charCollection[index + 1];
            }
            
            return newName;
        }

        void ChangeParent(bool isFirstPos)
        {
            if (isFirstPos == true)
            {
                // When a point still holds its earlier child, the arrival is child 1. The arrival
                // takes that earlier child's rotation, and the next pass then moves the earlier
                // child on.
                for (int i = 0; i < spawnPoints.Length - 1; i++)
                {

                    var child = spawnPoints[i].transform.GetChild(0).gameObject;
                    Transform nextTrans = spawnPoints[i + 1].transform;

                    if (!child || !nextTrans)
                        continue;

                    CarouselLogic.instance.SetTransformParams(child, nextTrans, false);
                    Transform movedChild = spawnPoints[i + 1].transform.childCount <= 1 ? spawnPoints[i + 1].transform.GetChild(0) : spawnPoints[i + 1].transform.GetChild(1);
                    movedChild.rotation = spawnPoints[i + 1].transform.GetChild(0).rotation;
                }
            }
            else
            {
                // Walking down from the last point moves each child into point i - 1 before that
                // point's own child is moved on.
                for (int i = spawnPoints.Length - 1; i > 0; i--)
                {

                    var child = spawnPoints[i].transform.GetChild(0).gameObject;
                    Transform prevTrans = spawnPoints[i - 1].transform;

                    if (!child || !prevTrans)
                        continue;

                    CarouselLogic.instance.SetTransformParams(child, prevTrans, false);

                    Transform movedChild = spawnPoints[i - 1].transform.childCount <= 1 ? spawnPoints[i - 1].transform.GetChild(0) : spawnPoints[i - 1].transform.GetChild(1);
                    movedChild.rotation = spawnPoints[i - 1].transform.GetChild(0).rotation;
                }
            }
        }

        /// <summary>
        /// Slot index of position in steps of size. Large negative values are first stepped by ten
        /// slots at a time to keep the loop short.
        /// </summary>
        int GetNum(float position, float size)
        {
            int slot = 0;

            // Worked with size 10: 25 gives 2, 5 gives 0 and -3 gives -1, so negative positions
            // round down. Size is cast to int, so Length must be at least 1.
            while (position < -10 * size)
            {
                position += size * 10;
                slot -= 10;
            }

            while (position < size)
            {
                position += size;
                slot--;
            }

            slot += (int)position / (int)size;
            return slot;
        }

        void RecountTime()
        {
            // Wraps the position into one clip length: Length 10 and position -3 give 7, so 0.7 of
            // the clip. Position 25 gives 2.5, which is brought down to 0.5.
            float wrappedPos = _pos;
            while (wrappedPos < 0)
            {
                wrappedPos += Length.Value;
            }
            _time = wrappedPos / Length.Value;
            while (_time > 1)
            {
                _time--;
            }
            while (_time < 0)
            {
                _time++;
            }
            _time *= _length;
        }

        void SetAnimTime()
        {
            // Enabling the state only around Sample poses the object at that time without letting
            // the clip play on by itself.
            _state.time = _time;
            _state.enabled = true;
            _anim.Sample();
            _state.enabled = false;
        }

        void OnLangChangedMsg()
        {
            Fsm.Event("Lornetra/OnLangChange");
            CrossManager.instance.ChangedLanguage();
        }
    }
}
