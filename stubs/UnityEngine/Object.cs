// Stand-in for Unity's engine: Object (null semantics, Destroy, Instantiate, Find), ScriptableObject, messages and serialization rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>Base of everything the engine owns; a destroyed object compares equal to null.</summary>
    public class Object
    {
        internal bool destroyed;
        string objName = "";

        public virtual string name { get => objName; set => objName = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => $"{name} ({GetType().FullName})";

        /// <summary>Destroyed at the end of the frame (or once t seconds have passed).</summary>
        public static void Destroy(Object obj, float t = 0f) => Host.ScheduleDestroy(obj, t);
        public static void DestroyObject(Object obj) => Host.ScheduleDestroy(obj, 0f);
        public static void DestroyImmediate(Object obj) => Host.DestroyNow(obj);

        /// <summary>Keeps the root of the target's hierarchy across scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target is Component c ? c.gameObject : target as GameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static Object Instantiate(Object original) => Cloner.Clone(original, false, default, default);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, true, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

        /// <summary>Objects of the type on active (or all) scene objects: GameObjects and components, in creation order.</summary>
        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object => Host.SceneObjectsOfType(typeof(T), includeInactive).Cast<T>().ToArray();
        public static T FindObjectOfType<T>() where T : Object => (T)Host.SceneObjectsOfType(typeof(T)).FirstOrDefault();
    }

    /// <summary>A data asset; CreateInstance fills serialized fields as Unity's serializer does and sends Awake/OnEnable.</summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            Serialization.FillDefaults(so);
            so.Wake();
            return so;
        }

        internal void Wake()
        {
            Messages.Send(this, "Awake");
            Messages.Send(this, "OnEnable");
        }
    }

    /// <summary>Finds and calls messages (Awake, Update, SendMessage targets...) by name on any access level, base classes included.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static MethodInfo Find(Type type, string name, int arguments)
        {
            if (cache.TryGetValue((type, name, arguments), out var m)) return m;
            for (var t = type; m == null && t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                m = t.GetMethods(Flags).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == arguments);
            return cache[(type, name, arguments)] = m;
        }

        /// <summary>Calls the message (taking the given arguments) if the object has it; exceptions are logged, as Unity does.</summary>
        internal static void Send(object target, string name, params object[] arguments)
        {
            var m = Find(target.GetType(), name, arguments.Length);
            if (m == null) return;
            try
            {
                object r = m.Invoke(target, arguments.Length == 0 ? null : arguments);
                // Any message that returns IEnumerator on a MonoBehaviour is started as a
                // coroutine here, Awake included; Unity runs Start and some other messages as
                // coroutines, but Awake cannot be one.
                if (r is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
        }
    }

    /// <summary>Unity's serialization rules: which fields are serialized, and the defaults its serializer fills in.</summary>
    internal static class Serialization
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>
        /// No check is made on the field's type, and compiler-generated backing fields are always
        /// skipped. Unity also leaves out fields of types it cannot serialize, such as Dictionary,
        /// and does serialize auto-property backing fields marked [field: SerializeField].
        /// </summary>
        internal static bool IsSerialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
            && !f.IsDefined(typeof(CompilerGeneratedAttribute), false);

        /// <summary>Serialized fields of the type, base classes included; a hidden base field gives way to the derived one.</summary>
        internal static List<FieldInfo> Fields(Type type)
        {
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Flags))
                    if (IsSerialized(f) && !list.Any(x => x.Name == f.Name)) list.Add(f);
            return list;
        }

        static bool IsCustomClass(Type t) =>
            t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !typeof(Object).IsAssignableFrom(t)
            && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IEnumerable).IsAssignableFrom(t) && t.GetConstructor(Flags & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null;

        /// <summary>Null serialized strings become "", arrays and lists empty, [Serializable] classes new instances (recursively).</summary>
        internal static void FillDefaults(object o)
        {
            foreach (var f in Fields(o.GetType()))
            {
                var ft = f.FieldType;
                object v = f.GetValue(o);
                if (v == null)
                {
                    if (ft == typeof(string)) v = "";
                    else if (ft.IsArray && ft.GetArrayRank() == 1) v = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
                    else if (IsCustomClass(ft)) v = Activator.CreateInstance(ft, true);
                    if (v != null) f.SetValue(o, v);
                }
                // Nested [Serializable] objects are filled here with no depth limit, whereas Unity
                // stops at its serialization depth limit.
                if (v != null && IsCustomClass(v.GetType())) FillDefaults(v);
            }
        }
    }

    /// <summary>Instantiate: copies a hierarchy with all component fields, pointing references inside it at the copies.</summary>
    internal static class Cloner
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, bool hasPose, Vector3 pos, Quaternion rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                // Assets other than materials are copied with MemberwiseClone, so lists, arrays
                // and nested objects stay shared with the original. Unity copies through its
                // serializer, which gives the clone its own copies of serialized data.
                var copy = original is Material mat ? new Material(mat) : (Object)MemberwiseCopy(original);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root;
            Host.building++;
            try { root = Build(srcGo, map); }
            finally { Host.building--; }
            foreach (var pair in map.ToArray())
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            root.name = srcGo.name + "(Clone)";
            Transform t = root.transform, st = srcGo.transform;
            t.localPosition = st.position;
            t.localRotation = st.rotation;
            t.localScale = st.lossyScale;
            if (hasPose)
            {
                t.position = pos;
                t.rotation = rot;
            }
            Host.Register(root);
            return (Object)map[original];
        }

        static GameObject Build(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.activeSelfField = src.activeSelf;
            map[src] = go;
            var st = src.transform;
            go.transform.localPosition = st.localPosition;
            go.transform.localRotation = st.localRotation;
            go.transform.localScale = st.localScale;
            map[st] = go.transform;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                // The copy is made without running its constructor or field initializers, and
                // CopyFields later copies every instance field, private non-serialized ones
                // included. In Unity only serialized fields carry over, and other fields keep
                // their initializer values.
                var copy = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType());
                copy.go = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            for (int i = 0; i < st.childCount; i++) Build(st.GetChild(i).gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            for (var t = src.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(Flags))
                    if (!f.IsStatic) f.SetValue(dst, Remap(f.GetValue(src), map));
            dst.go = (GameObject)map[src.gameObject];
            dst.destroyed = false;
            dst.AfterClone();
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (map.TryGetValue(v, out var m)) return m;
            if (v is Array a && !a.GetType().GetElementType().IsValueType && a.Rank == 1)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return v;
        }

        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        internal static object MemberwiseCopy(object o) => memberwise.Invoke(o, null);
    }
}
