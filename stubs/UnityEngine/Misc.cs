// Stand-in for Unity's engine: Debug, PlayerPrefs, RemoteSettings, Analytics, GUI, attributes and small types.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>Logging to the console.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        /// <summary>Also kept in Host.Exceptions (exceptions thrown by messages and coroutines end up here, as in Unity's console).</summary>
        public static void LogException(Exception exception)
        {
            Host.Exceptions.Add(exception);
            Console.Error.WriteLine("Exception: " + exception);
        }
        /// <summary>Would pause the editor; here it is only logged.</summary>
        public static void Break() => Console.WriteLine("Debug.Break");
    }

    /// <summary>Key-value preferences, kept in memory.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only as long as the process, while Unity stores PlayerPrefs persistently
        /// between runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    /// <summary>Remote configuration: values come from Host.UpdateRemoteSettings, which raises Updated.</summary>
    public static class RemoteSettings
    {
        public delegate void UpdatedEventHandler();
        public static event UpdatedEventHandler Updated;
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue, v => Convert.ToInt32(v, CultureInfo.InvariantCulture));
        public static string GetString(string key) => Get(key, "", v => Convert.ToString(v, CultureInfo.InvariantCulture));
        public static bool GetBool(string key) => Get(key, false, v => Convert.ToBoolean(v, CultureInfo.InvariantCulture));

        static T Get<T>(string key, T defaultValue, Func<object, T> convert)
        {
            if (!values.TryGetValue(key, out var v)) return defaultValue;
            try { return convert(v); }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException) { return defaultValue; }
        }

        internal static void Store(IDictionary<string, object> newValues)
        {
            foreach (var kv in newValues) values[kv.Key] = kv.Value;
            Updated?.Invoke();
        }

        internal static void Reset()
        {
            values.Clear();
            Updated = null;
        }
    }

    /// <summary>Immediate-mode GUI: labels are recorded in Host.GuiLabels.</summary>
    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) => Host.GuiLabels.Add(text);
    }

    public class GUIStyle
    {
        public int fontSize { get; set; }
        public GUIStyleState normal { get; } = new GUIStyleState();
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public class GUIContent { }

    /// <summary>A bundle of downloaded assets (none are downloaded here).</summary>
    public sealed class AssetBundle : Object { }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped here, while Unity's HeaderAttribute keeps it in its header
        /// field.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    /// <summary>AddComponent adds the required components first.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        /// <summary>
        /// Only the one-type form exists in this stub. Unity's RequireComponent also takes two or
        /// three types, kept in m_Type1 and m_Type2.
        /// </summary>
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DisallowMultipleComponent : Attribute { }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    /// <summary>Analytics events are recorded in Host.AnalyticsEvents.</summary>
    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            // The event is only recorded and Ok is always returned, while Unity sends it to its
            // analytics service and can report other results.
            Host.AnalyticsEvents.Add((customEventName, eventData));
            return AnalyticsResult.Ok;
        }
    }
}
