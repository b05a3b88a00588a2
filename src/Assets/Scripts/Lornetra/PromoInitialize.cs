/*
 * Builds the ordered list of carousel entries: the names "1" to "10", plus up to three "N_Icon"
 * entries when cross promotion is switched on in PlayerPrefs. Each icon is inserted after a
 * position read from a '/'-separated string stored under the current language. Each call rebuilds
 * the shared static list from scratch and returns it, so no insert from an earlier call carries
 * over.
 */
using MTK.Services.CrossPromotion;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Lornetra
{
    public class PromoInitialize : MonoBehaviour
    {
        static List<string> _crossCharacters = null;
        const char separator = '/';

        public static List<string> GetCorrectPromoList(int count)
        {
            // A missing key reads as 0, which leaves promotion off.
            bool isCrossEnabled = PlayerPrefs.GetInt("IsCrossEnabled") == 1;
            string crossOptions = isCrossEnabled == false ? String.Empty : PlayerPrefs.GetString("Cross_" + GlobalSingletonBehaviour<AppState>.instance.currentLangStr);

            _crossCharacters = InitializeDefaultParams();

            if (isCrossEnabled == true)
                InitializeList(crossOptions, count);

            return _crossCharacters;
        }

        static List<string> InitializeDefaultParams()
        {
            return new List<string>
                {
                   "1",
                   "2",
                   "3",
                   "4",
                   "5",
                   "6",
                   "7",
                   "8",
                   "9",
                   "10"
                };
        }

        static void InitializeList(string crossOptions, int count)
        {
            string[] numbers = crossOptions.Split(separator);

            for(int i = 0; i < count; i++)
            {
                if (numbers.Length > i)
                {
                    string parsedIndex = numbers[i];
                    // Each entry must parse as an int, or int.Parse throws. A number above the
                    // list length is clamped to it. With "2/12" and count 2, "1_Icon" goes after
                    // "2" at index 2. The list then has 11 items, so "12" becomes "11", and
                    // "2_Icon" lands at the end.
                    if (int.Parse(parsedIndex) > _crossCharacters.Count)
                        parsedIndex = _crossCharacters.Count.ToString();

                    var insertIndex = _crossCharacters.FindIndex(x => x == parsedIndex) + 1;
                    // A number not in the list (zero, or past it after an earlier insert) also puts
                    // the icon at the end.
                    if (insertIndex == 0)
                        insertIndex = _crossCharacters.Count;

                    if (insertIndex > _crossCharacters.Count || insertIndex == -1)
                        continue;

                    _crossCharacters.Insert(insertIndex, crossItems[i]);
                }

                // Stops after at most three passes, one for each icon, whatever the count.
                if (i >= crossItems.Count - 1)
                    break;
            }
        }

        /// <summary>
        /// The i-th number in the stored string places the i-th of these icons.
        /// </summary>
        static readonly List<string> crossItems = new List<string>
        {
            1 + "_Icon",
            2 + "_Icon",
            3 + "_Icon"
        };
    }
}
