// Stand-in for Unity's engine: Resources.Load from files beside the program (.prefab/.asset as JSON, .png, .wav), JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    /// <summary>
    /// Loads Resources/&lt;path&gt;.&lt;ext&gt; beside the running program: .prefab → GameObject (an asset, not in the scene),
    /// .asset → the ScriptableObject asked for, .png → Texture2D, .wav → AudioClip. Cached per file; missing → null.
    /// </summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string[] extensions = { ".prefab", ".asset", ".png", ".wav" };

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            foreach (var ext in extensions)
            {
                string file = Path.Combine(dir, path + ext);
                if (!File.Exists(file)) continue;
                if (!cache.TryGetValue(file, out var obj) || obj == null) cache[file] = obj = LoadFile(file, ext, systemTypeInstance);
                if (obj != null && systemTypeInstance.IsInstanceOfType(obj)) return obj;
            }
            return null;
        }

        /// <summary>Nothing is held beyond the cache of loaded files; done at once.</summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }

        static Object LoadFile(string file, string ext, Type type)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            switch (ext)
            {
                case ".prefab":
                    Host.building++;
                    try { return BuildPrefab(JObject.Parse(File.ReadAllText(file)), null); }
                    finally { Host.building--; }
                case ".asset":
                    if (!typeof(ScriptableObject).IsAssignableFrom(type)) return null;
                    var so = (ScriptableObject)Activator.CreateInstance(type, true);
                    Json.Populate(JObject.Parse(File.ReadAllText(file)), so);
                    Serialization.FillDefaults(so);
                    so.name = name;
                    so.Wake();
                    return so;
                case ".png":
                    var bytes = File.ReadAllBytes(file);
                    // Only width and height are read from the PNG header; no pixel data is
                    // decoded, unlike a texture loaded by Unity.
                    return new Texture2D(BigEndian(bytes, 16), BigEndian(bytes, 20)) { name = name };
                default:
                    return ReadAudio(file, name);
            }
        }

        static int BigEndian(byte[] b, int i) => b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];

        /// <summary>A WAV's length from its header.</summary>
        static AudioClip ReadAudio(string file, string name)
        {
            // Only frequency, sample count and length are taken from the WAV chunks; no sample
            // data is loaded, unlike Unity's AudioClip.
            var clip = new AudioClip { name = name };
            var b = File.ReadAllBytes(file);
            int blockAlign = 0;
            for (int i = 12; i + 8 <= b.Length; i += 8 + BitConverter.ToInt32(b, i + 4))
            {
                string id = System.Text.Encoding.ASCII.GetString(b, i, 4);
                if (id == "fmt ")
                {
                    clip.frequency = BitConverter.ToInt32(b, i + 12);
                    blockAlign = BitConverter.ToInt16(b, i + 20);
                }
                else if (id == "data")
                {
                    clip.samples = BitConverter.ToInt32(b, i + 4) / blockAlign;
                    clip.length = (float)clip.samples / clip.frequency;
                    break;
                }
            }
            return clip;
        }

        /// <summary>{"name", "position", "components":[{"type", fields...}], "children":[...]}.</summary>
        static GameObject BuildPrefab(JObject j, Transform parent)
        {
            var go = new GameObject((string)j["name"]);
            var t = go.transform;
            t.SetParent(parent, false);
            if (j["position"] is JObject p) t.localPosition = p.ToObject<Vector3>(Json.Serializer);
            foreach (var c in (j["components"] as JArray ?? new JArray()).OfType<JObject>())
            {
                var comp = go.AddComponent(Json.FindType((string)c["type"]));
                var data = (JObject)c.DeepClone();
                data.Remove("type");
                Json.Populate(data, comp);
            }
            foreach (var child in (j["children"] as JArray ?? new JArray()).OfType<JObject>()) BuildPrefab(child, t);
            return go;
        }
    }

    /// <summary>JSON of plain objects by Unity's field rules (Newtonsoft underneath).</summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj, Json.Settings);
        public static T FromJson<T>(string json)
        {
            // Any type is created here, MonoBehaviour and ScriptableObject included; Unity's
            // FromJson accepts only plain classes and structs and rejects types derived from
            // UnityEngine.Object.
            var o = (T)Activator.CreateInstance(typeof(T), true);
            FromJsonOverwrite(json, o);
            return o;
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite) => JsonConvert.PopulateObject(json, objectToOverwrite, Json.Settings);
    }

    /// <summary>Newtonsoft set up like Unity's serializer: serialized fields only, no properties.</summary>
    internal static class Json
    {
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };
        internal static readonly JsonSerializer Serializer = JsonSerializer.Create(Settings);
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static void Populate(JObject json, object target)
        {
            using var reader = json.CreateReader();
            Serializer.Populate(reader, target);
        }

        /// <summary>A type by name, in any loaded assembly.</summary>
        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out var t)) return t;
            var all = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a =>
            {
                try { return a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null); }
            }).ToList();
            return types[name] = all.FirstOrDefault(x => x.Name == name);
        }

        sealed class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType) => Serialization.Fields(objectType).Cast<MemberInfo>().ToList();

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }
        }
    }
}
