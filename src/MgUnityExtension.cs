using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Extension helpers for objects, dictionaries and the app's enums.
/// </summary>
public static class MgUnityExtension
{
    /// <summary>
    /// The first object named childName below go (depth first, inactive ones included), or null.
    /// </summary>
    public static GameObject FindChild(this GameObject go, string childName)
    {
        Transform parent = go.transform;
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == childName)
                return child.gameObject;
            GameObject found = FindChild(child.gameObject, childName);
            if (found != null)
                return found;
        }
        return null;
    }

    /// <summary>
    /// Gives every value of the enum K the value in dict (replacing values already there when
    /// replace is true) and returns dict.
    /// </summary>
    public static Dictionary<K, V> DefValueForEnumKey<K, V>(Dictionary<K, V> dict, V value, bool replace) where K : struct, Enum
    {
        foreach (K key in Enum.GetValues(typeof(K)))
        {
            if (replace || !dict.ContainsKey(key))
                dict[key] = value;
        }
        return dict;
    }

    /// <summary>
    /// The message with the current time in front, e.g. "[12:30:05.120] text".
    /// </summary>
    public static string AddTime(string message)
    {
        return "[" + DateTime.Now.ToString("HH:mm:ss.fff") + "] " + message;
    }

    /// <summary>
    /// The value of key, or defaultValue when dict is null or lacks it.
    /// </summary>
    public static V SafeGet<K, V>(this Dictionary<K, V> dict, K key, V defaultValue)
    {
        V value;
        return dict != null && dict.TryGetValue(key, out value) ? value : defaultValue;
    }

    /// <summary>
    /// Adds or replaces the value of key; a null dict is left alone.
    /// </summary>
    public static void SafeSet<K, V>(this Dictionary<K, V> dict, K key, V value)
    {
        if (dict != null)
            dict[key] = value;
    }

    public static string ConvertToString(this MageAppType value)
    {
        return value.ToString();
    }

    public static string ConvertToString(this MageAppUILang value)
    {
        return value.ToString();
    }

    public static string ConvertToString(this MageAppPlatform value)
    {
        return value.ToString();
    }

    public static string ConvertToString(this MageAppStore value)
    {
        return value.ToString();
    }
}
