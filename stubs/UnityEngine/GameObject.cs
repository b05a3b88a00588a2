// Stand-in for Unity's engine: GameObject, Component, Behaviour, MonoBehaviour and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum SendMessageOptions { DontRequireReceiver }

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
        /// <summary>
        /// Any string is accepted as a tag in this stub, while Unity throws when it is given a tag
        /// the project does not define.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => activeSelfField;
        public bool activeInHierarchy => activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Activating wakes the newly active objects (Awake once, OnEnable); deactivating sends OnDisable and stops their coroutines.</summary>
        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            bool was = activeInHierarchy;
            activeSelfField = value;
            if (!inScene || destroyed || was == activeInHierarchy) return;
            if (value) Host.Activate(this);
            else Host.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Adds the component (and the ones it requires); on an active scene object it gets Awake and OnEnable at once.</summary>
        public Component AddComponent(Type componentType)
        {
            if (componentType.IsDefined(typeof(DisallowMultipleComponent), true) && GetComponent(componentType) != null)
            {
                Debug.LogWarning($"Can't add {componentType.Name} to {name}: it disallows multiple components.");
                return null;
            }
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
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

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default;
        }
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => SelfAndDescendants(false).SelectMany(g => g.components.OfType<T>()).ToArray();
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy)
                {
                    var c = t.gameObject.GetComponent<T>();
                    if (c != null) return c;
                }
            return default;
        }

        internal IEnumerable<GameObject> SelfAndDescendants(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            for (int i = 0; i < transform.childCount; i++)
                foreach (var g in transform.GetChild(i).gameObject.SelfAndDescendants(includeInactive)) yield return g;
        }

        /// <summary>Calls the named method on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, SendMessageOptions options)
        {
            foreach (var c in components.OfType<MonoBehaviour>().ToArray()) Messages.Send(c, methodName);
        }

        /// <summary>An active scene object by name.</summary>
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
    }

    /// <summary>Something attached to a GameObject.</summary>
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public override string name { get => go.name; set => go.name = value; }
        public bool CompareTag(string tag) => go.tag == tag;

        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();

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
                if (value) Host.Enable(this);
                else Host.Disable(this);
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

        /// <summary>Calls the named method after `time` seconds, on a later frame.</summary>
        public void Invoke(string methodName, float time) =>
            Host.invokes.Add(new Invocation { target = this, method = methodName, due = Time.time + time, frame = Time.frameCount });

        public static void print(object message) => Debug.Log(message);
    }

    internal sealed class Invocation
    {
        internal MonoBehaviour target;
        internal string method;
        internal float due;
        internal int frame;
    }

    /// <summary>Resumes the coroutine once this many seconds of game time have passed.</summary>
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A running coroutine; yielding it waits until it ends.</summary>
    public sealed class Coroutine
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
            waitFor = null;
            waitOp = null;
            resumeAt = 0;
            while (!done)
            {
                bool more;
                try { more = routine.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                }
                if (!more || done)
                {
                    Finish();
                    return;
                }
                frame = Time.frameCount;
                switch (routine.Current)
                {
                    case WaitForSeconds w:
                        resumeAt = Time.time + w.seconds;
                        return;
                    case IEnumerator e:
                        var child = owner.StartCoroutine(e);
                        if (child == null || child.done) continue;
                        waitFor = child;
                        child.parent = this;
                        return;
                    case Coroutine c:
                        if (c.done) continue;
                        waitFor = c;
                        c.parent ??= this;
                        return;
                    case AsyncOperation op:
                        if (op.isDone) continue;
                        waitOp = op;
                        return;
                    default: return;
                }
            }
        }

        internal void Stop()
        {
            done = true;
            Host.coroutines.Remove(this);
        }

        void Finish()
        {
            Stop();
            if (parent != null && parent.waitFor == this && !parent.done) parent.Advance();
        }
    }

    /// <summary>A scene load (or unload) in progress; done at the end of the frame it was asked in.</summary>
    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        public event Action<AsyncOperation> completed;

        internal void Complete()
        {
            isDone = true;
            completed?.Invoke(this);
        }
    }
}
