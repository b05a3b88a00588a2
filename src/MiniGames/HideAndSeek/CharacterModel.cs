/*
 * Pairs a character object with position and scale properties that push each new value onto its
 * transform.
 */
using System;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace MiniGames.HideAndSeek
{
    public class CharacterModel
    {
        // Charecter Object
        public GameObject characterObj;
        public GameObject characterShadow;

        private Vector3 _localPosition;
        public Vector3 localPosition
        {
            get { return _localPosition; }
            set
            {
                // Writes are ignored while characterObj is unset or the value equals the stored
                // one. Setting (100, 0, 0) on a name containing "4" applies and stores (156, 0,
                // 0), so repeating the same set reapplies it.
                if (characterObj && _localPosition != value)
                {
                    if (characterObj.name.Contains("4"))
                        value += new Vector3(56, 0, 0);

                    characterObj.transform.localPosition = value;
                    _localPosition = value;
                }
            }
        }

        private Vector3 _localScale;
        public Vector3 localScale
        {
            get { return _localScale; }
            set
            {
                if (characterObj && _localScale != value)
                {
                    characterObj.transform.localScale = value;
                    _localScale = value;
                }
            }
        }
    }
}
