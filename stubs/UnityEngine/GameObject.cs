// Stand-in for Unity's engine: GameObject, Component, Behaviour, MonoBehaviour and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    /// <summary>A scene object: a Transform plus components, active or not.</summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true, inScene, keepOnLoad;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
            if (Host.building == 0) Host.Register(this);
        }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var t in components) AddComponent(t);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => activeSelfField;
        public bool activeInHierarchy => activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>Activating wakes the newly active objects (Awake once, OnEnable); deactivating sends OnDisable and stops their coroutines.</summary>
        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            bool was = activeInHierarchy;
            activeSelfField = value;
            if (!inScene || destroyed || was == activeInHierarchy) return;
            if (value) Host.Activate(this); else Host.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Adds the component (and the ones it requires); on an active scene object it gets Awake and OnEnable at once.</summary>
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return transform;
            if (componentType.IsDefined(typeof(DisallowMultipleComponent), true) && GetComponent(componentType) != null)
            {
                Debug.LogWarning($"Can't add {componentType.Name} to {name}: it disallows multiple components.");
                return null;
            }
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (t != null && !t.IsAbstract && GetComponent(t) == null) AddComponent(t);
            var c = (Component)RuntimeHelpers.GetUninitializedObject(componentType);
            c.go = this;
            var ctor = componentType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try { ctor?.Invoke(c, null); }
            catch (TargetInvocationException e) { throw e.InnerException ?? e; }
            Serialization.FillDefaults(c);
            components.Add(c);
            if (inScene && c is Behaviour b)
            {
                Host.behaviours.Add(b);
                if (activeInHierarchy) Host.Awaken(b);
            }
            return c;
        }

        public T GetComponent<T>() { foreach (var c in components) if (c is T t) return t; return default; }
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public Component[] GetComponents(Type type) => components.Where(type.IsInstanceOfType).ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public Component GetComponentInChildren(Type type, bool includeInactive = false) => GetComponentsInChildren(type, includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => SelfAndDescendants(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) =>
            SelfAndDescendants(includeInactive).SelectMany(g => g.components.Where(type.IsInstanceOfType)).ToArray();
        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (var t = transform; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy) { var c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
            return default;
        }
        public Component GetComponentInParent(Type type, bool includeInactive = false)
        {
            for (var t = transform; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy) { var c = t.gameObject.GetComponent(type); if (c != null) return c; }
            return null;
        }

        internal IEnumerable<GameObject> SelfAndDescendants(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            for (int i = 0; i < transform.childCount; i++)
                foreach (var g in transform.GetChild(i).gameObject.SelfAndDescendants(includeInactive)) yield return g;
        }

        /// <summary>Calls the named method on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool found = false;
            foreach (var c in components.OfType<MonoBehaviour>().ToArray()) found |= Messages.Send(c, methodName, value);
            if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError($"SendMessage {methodName} has no receiver!");
        }
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        /// <summary>An active scene object by name, or by path ("a/b", "/root/b").</summary>
        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            var parts = name.Trim('/').Split('/');
            foreach (var go in Host.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                Transform t = go.transform;
                int i = parts.Length - 1;
                for (; i >= 0 && t != null && t.name == parts[i]; i--) t = t.parent;
                if (i < 0 && (!rooted || t == null)) return go;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
    }

    /// <summary>Something attached to a GameObject.</summary>
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public bool CompareTag(string tag) => go.tag == tag;

        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public Component[] GetComponents(Type type) => go.GetComponents(type);
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public Component GetComponentInChildren(Type type, bool includeInactive = false) => go.GetComponentInChildren(type, includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => go.GetComponentsInChildren(type, includeInactive);
        public T GetComponentInParent<T>(bool includeInactive = false) => go.GetComponentInParent<T>(includeInactive);
        public Component GetComponentInParent(Type type, bool includeInactive = false) => go.GetComponentInParent(type, includeInactive);
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
            go.SendMessage(methodName, value, options);
        public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, null, options);

        /// <summary>Called on a fresh copy made by Instantiate, after its fields were copied.</summary>
        internal virtual void AfterClone() { }
    }

    /// <summary>A component that can be enabled; gets the lifecycle messages.</summary>
    public class Behaviour : Component
    {
        bool enabledField = true;
        internal bool awoken, onEnabled, started;

        public bool enabled
        {
            get => enabledField;
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                if (go == null || !go.inScene || destroyed || !awoken || !go.activeInHierarchy) return;
                if (value) Host.Enable(this); else Host.Disable(this);
            }
        }
        public bool isActiveAndEnabled => enabledField && go != null && go.activeInHierarchy;

        /// <summary>Engine hooks for built-in behaviours (Animation plays automatically).</summary>
        internal virtual void OnEngineEnable() { }
        internal virtual void OnEngineStart() { }
        internal override void AfterClone() { awoken = onEnabled = started = false; }
    }

    /// <summary>Base of the game's scripts: coroutines, Invoke, print.</summary>
    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine to its first yield now; the host resumes it each frame after Update.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new ArgumentNullException(nameof(routine));
            if (!go.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, routine = routine };
            Host.coroutines.Add(c);
            c.Advance();
            return c;
        }
        public void StopCoroutine(Coroutine routine) => routine?.Stop();
        public void StopCoroutine(IEnumerator routine) { foreach (var c in Host.coroutines.Where(c => c.routine == routine).ToArray()) c.Stop(); }
        public void StopAllCoroutines() => Host.StopCoroutines(this);

        /// <summary>Calls the named method after `time` seconds, on a later frame.</summary>
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.invokes.Add(new Invocation { target = this, method = methodName, due = Time.time + time, repeat = repeatRate, frame = Time.frameCount });
        public void CancelInvoke() => Host.invokes.RemoveAll(i => i.target == (object)this);
        public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(i => i.target == (object)this && i.method == methodName);
        public bool IsInvoking(string methodName) => Host.invokes.Any(i => i.target == (object)this && i.method == methodName);
        public bool IsInvoking() => Host.invokes.Any(i => i.target == (object)this);

        public static void print(object message) => Debug.Log(message);
    }

    internal sealed class Invocation
    {
        internal MonoBehaviour target;
        internal string method;
        internal float due, repeat;
        internal int frame;
    }

    /// <summary>Base of what a coroutine may yield.</summary>
    public class YieldInstruction { }

    /// <summary>Resumes the coroutine once this many seconds of game time have passed.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Resumes at the end of the frame (here: on the next frame, like null).</summary>
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>A yield that waits while keepWaiting is true.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    /// <summary>A running coroutine; yielding it waits until it ends.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal Coroutine waitFor, parent;
        internal AsyncOperation waitOp;
        internal float resumeAt;
        internal int frame;
        internal bool done;

        internal bool Ready => !done && frame != Time.frameCount && (waitFor == null || waitFor.done)
            && (waitOp == null || waitOp.isDone) && Time.time + 1e-4f >= resumeAt;

        /// <summary>Runs the routine to its next yield and records what it waits for.</summary>
        internal void Advance()
        {
            waitFor = null; waitOp = null; resumeAt = 0;
            while (!done)
            {
                bool more;
                try { more = routine.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; }
                if (!more || done) { Finish(); return; }
                frame = Time.frameCount;
                switch (routine.Current)
                {
                    case WaitForSeconds w: resumeAt = Time.time + w.seconds; return;
                    case IEnumerator e:
                        var child = owner.StartCoroutine(e);
                        if (child == null || child.done) continue;
                        waitFor = child; child.parent = this; return;
                    case Coroutine c:
                        if (c.done) continue;
                        waitFor = c; c.parent ??= this; return;
                    case AsyncOperation op:
                        if (op.isDone) continue;
                        waitOp = op; return;
                    default: return;
                }
            }
        }

        internal void Stop() { done = true; Host.coroutines.Remove(this); }

        void Finish()
        {
            Stop();
            if (parent != null && parent.waitFor == this && !parent.done) parent.Advance();
        }
    }

    /// <summary>A scene load (or unload) in progress; done at the end of the frame it was asked in.</summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress => isDone ? 1f : 0f;
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        public event Action<AsyncOperation> completed;

        internal void Complete() { isDone = true; completed?.Invoke(this); }
    }
}
