using System;
using System.IO;
using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// Number of free content items per UI language, kept as JSON in the app's data folder.
    /// </summary>
    [Serializable]
    public class ContainerForFreeContent
    {
        const string fileName = "freeContent.json";

        public int de, en, ru, ja, fr, es, it, ko, zh, tr, pt;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, fileName); }
        }

        /// <summary>
        /// The saved values, or null when nothing was saved yet.
        /// </summary>
        public static ContainerForFreeContent LoadFromFile()
        {
            return File.Exists(FilePath) ? JsonUtility.FromJson<ContainerForFreeContent>(File.ReadAllText(FilePath)) : null;
        }

        public void SaveToFile()
        {
            File.WriteAllText(FilePath, JsonUtility.ToJson(this));
        }
    }
}
