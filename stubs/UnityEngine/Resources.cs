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
    /// .asset → the ScriptableObject asked for, .png/.jpg → Texture2D, .wav/.mp3/.ogg → AudioClip. Cached per file; missing → null.
    /// </summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string[] extensions = { ".prefab", ".asset", ".png", ".jpg", ".wav", ".mp3", ".ogg" };

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            foreach (var ext in extensions)
            {
                string file = Path.Combine(dir, path + ext);
                if (!File.Exists(file)) continue;
                string key = ext == ".asset" ? file + "|" + systemTypeInstance.FullName : file;
                if (!cache.TryGetValue(key, out var obj) || obj == null) cache[key] = obj = LoadFile(file, ext, systemTypeInstance);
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
                    var json = JObject.Parse(File.ReadAllText(file));
                    var t = type.IsAbstract || !typeof(ScriptableObject).IsAssignableFrom(type) ? Json.FindType((string)json["type"]) : type;
                    if (t == null || t.IsAbstract || !typeof(ScriptableObject).IsAssignableFrom(t)) return null;
                    var so = (ScriptableObject)Activator.CreateInstance(t, true);
                    json.Remove("type");
                    Json.Populate(json, so);
                    Serialization.FillDefaults(so);
                    so.name = name;
                    so.Wake();
                    return so;
                case ".png":
                case ".jpg":
                    var bytes = File.ReadAllBytes(file);
                    bool png = bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G';
                    return new Texture2D(png ? BigEndian(bytes, 16) : 0, png ? BigEndian(bytes, 20) : 0) { name = name };
                default:
                    return ReadAudio(file, name);
            }
        }

        static int BigEndian(byte[] b, int i) => b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];

        /// <summary>A WAV's length from its header; other or blank files give a clip of length 0.</summary>
        static AudioClip ReadAudio(string file, string name)
        {
            var clip = new AudioClip { name = name };
            var b = File.ReadAllBytes(file);
            if (b.Length < 12 || BitConverter.ToInt32(b, 0) != 0x46464952) return clip;
            int blockAlign = 0;
            for (int i = 12; i + 8 <= b.Length; i += 8 + BitConverter.ToInt32(b, i + 4))
            {
                string id = System.Text.Encoding.ASCII.GetString(b, i, 4);
                if (id == "fmt " && i + 22 <= b.Length)
                {
                    clip.channels = BitConverter.ToInt16(b, i + 10);
                    clip.frequency = BitConverter.ToInt32(b, i + 12);
                    blockAlign = BitConverter.ToInt16(b, i + 20);
                }
                else if (id == "data" && blockAlign > 0 && clip.frequency > 0)
                {
                    clip.samples = BitConverter.ToInt32(b, i + 4) / blockAlign;
                    clip.length = (float)clip.samples / clip.frequency;
                    break;
                }
            }
            return clip;
        }

        /// <summary>{"name", "position", "eulerAngles", "localScale", "active", "tag", "layer", "components":[{"type", fields...}], "children":[...]}.</summary>
        static GameObject BuildPrefab(JObject j, Transform parent)
        {
            var go = new GameObject((string)j["name"] ?? "GameObject");
            var t = go.transform;
            t.SetParent(parent, false);
            if (j["position"] is JObject p) t.localPosition = p.ToObject<Vector3>(Json.Serializer);
            if (j["eulerAngles"] is JObject e) t.localEulerAngles = e.ToObject<Vector3>(Json.Serializer);
            if (j["localScale"] is JObject s) t.localScale = s.ToObject<Vector3>(Json.Serializer);
            if (j["tag"] != null) go.tag = (string)j["tag"];
            if (j["layer"] != null) go.layer = (int)j["layer"];
            go.activeSelfField = (bool?)j["active"] ?? true;
            foreach (var c in (j["components"] as JArray ?? new JArray()).OfType<JObject>())
            {
                var type = Json.FindType((string)c["type"]);
                if (type == null || !typeof(Component).IsAssignableFrom(type))
                {
                    Debug.LogWarning($"Prefab {go.name}: component type {c["type"]} not found");
                    continue;
                }
                var comp = go.AddComponent(type);
                if (comp == null) continue;
                var data = (JObject)c.DeepClone();
                data.Remove("type");
                if (data["enabled"] is JToken en) { type.GetProperty("enabled")?.SetValue(comp, (bool)en); data.Remove("enabled"); }
                Json.Populate(data, comp);
            }
            foreach (var child in (j["children"] as JArray ?? new JArray()).OfType<JObject>()) BuildPrefab(child, t);
            return go;
        }
    }

    /// <summary>JSON of plain objects by Unity's field rules (Newtonsoft underneath).</summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj, bool prettyPrint = false) =>
            JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, Json.Settings);
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            var o = Activator.CreateInstance(type, true);
            FromJsonOverwrite(json, o);
            return o;
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite) => JsonConvert.PopulateObject(json, objectToOverwrite, Json.Settings);
    }

    /// <summary>Newtonsoft set up like Unity's serializer: serialized fields only, no properties; an engine object field takes a Resources path.</summary>
    internal static class Json
    {
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            Converters = { new AssetPathConverter() },
        };
        internal static readonly JsonSerializer Serializer = JsonSerializer.Create(Settings);
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static void Populate(JObject json, object target)
        {
            using var reader = json.CreateReader();
            Serializer.Populate(reader, target);
        }

        /// <summary>A type by full or simple name, in any loaded assembly.</summary>
        internal static Type FindType(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (types.TryGetValue(name, out var t)) return t;
            var all = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a =>
            {
                try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null); }
            }).ToList();
            return types[name] = all.FirstOrDefault(x => x.FullName == name) ?? all.FirstOrDefault(x => x.Name == name);
        }

        sealed class FieldResolver : DefaultContractResolver
        {
            protected override JsonContract CreateContract(Type objectType) =>
                typeof(Object).IsAssignableFrom(objectType) ? CreateObjectContract(objectType) : base.CreateContract(objectType);

            protected override List<MemberInfo> GetSerializableMembers(Type objectType) => Serialization.Fields(objectType).Cast<MemberInfo>().ToList();

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }
        }

        sealed class AssetPathConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) => typeof(Object).IsAssignableFrom(objectType);
            public override bool CanWrite => false;
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();
            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.String) return Resources.Load((string)reader.Value, objectType);
                if (reader.TokenType == JsonToken.Null) return null;
                reader.Skip();
                return existingValue;
            }
        }
    }
}
