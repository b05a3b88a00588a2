// Stand-in for Unity's engine: the host loop (Host, the only stand-in-only class), Application and SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Plays Unity's part for tests and drivers: steps frames, feeds input, loads scenes (through the SceneLoaded hook), and resets everything.
    /// Frame: time advances; Start (once) then Update on enabled behaviours of active objects (those existing when the frame began);
    /// due coroutines and Invoke calls; animations; OnGUI; then pending Destroy, a pending scene load, and input edges clear.
    /// </summary>
    public static class Host
    {
        internal static int building;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<(Object obj, double due)> pendingDestroy = new List<(Object, double)>();
        static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();
        static int pendingScene = -1;

        /// <summary>Called with the index when a scene loads (after the old scene's objects are gone), so a driver builds it in code.</summary>
        public static Action<int> SceneLoaded;
        /// <summary>Last scene index loaded, -1 before any.</summary>
        public static int LoadedScene { get; private set; } = -1;
        /// <summary>Application.Quit was called.</summary>
        public static bool QuitRequested { get; internal set; }
        /// <summary>Clips played through AudioSource (Play, PlayOneShot, PlayClipAtPoint), in order.</summary>
        public static readonly List<AudioClip> PlayedClips = new List<AudioClip>();
        /// <summary>Analytics.CustomEvent calls, in order.</summary>
        public static readonly List<(string name, IDictionary<string, object> data)> AnalyticsEvents = new List<(string, IDictionary<string, object>)>();
        /// <summary>Exceptions thrown by the game's messages and coroutines (logged and swallowed, as Unity does).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        /// <summary>Texts drawn by GUI.Label in the last OnGUI pass.</summary>
        public static readonly List<string> GuiLabels = new List<string>();

        /// <summary>Destroys every object at once (no callbacks) and clears all engine state.</summary>
        public static void Reset()
        {
            foreach (var go in objects)
            {
                go.destroyed = true;
                foreach (var c in go.components) c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            pendingOps.Clear();
            pendingScene = -1;
            PlayerPrefs.DeleteAll();
            Time.now = Time.sinceLoad = 0;
            Time.frameCount = 0;
            Time.deltaTime = 0;
            Input.Reset();
            SetScreen(1024, 768);
            RemoteSettings.Reset();
            QuitRequested = false;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.systemLanguage = SystemLanguage.English;
            LoadedScene = -1;
            Resources.cache.Clear();
            SceneLoaded = null;
            PlayedClips.Clear();
            AnalyticsEvents.Clear();
            GuiLabels.Clear();
            Exceptions.Clear();
            if (Directory.Exists(Application.dataDir)) Directory.Delete(Application.dataDir, true);
        }

        /// <summary>One frame of deltaTime seconds.</summary>
        public static void Step(float deltaTime = 1f / 60f)
        {
            Time.deltaTime = deltaTime;
            Time.now += deltaTime;
            Time.sinceLoad += deltaTime;
            Time.frameCount++;
            var frame = behaviours.ToArray();
            foreach (var b in frame)
                if (!b.destroyed && !b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    b.OnEngineStart();
                    Messages.Send(b, "Start");
                }
            Send(frame, "Update");
            foreach (var c in coroutines.ToArray())
                if (c.owner.destroyed) c.Stop();
                else if (c.Ready) c.Advance();
            foreach (var i in invokes.ToArray())
            {
                if (i.target.destroyed)
                {
                    invokes.Remove(i);
                    continue;
                }
                if (i.frame == Time.frameCount || Time.now + 1e-4 < i.due) continue;
                invokes.Remove(i);
                Messages.Send(i.target, i.method);
            }
            foreach (var a in frame.OfType<Animation>()) if (!a.destroyed && a.isActiveAndEnabled) a.Advance(deltaTime);
            GuiLabels.Clear();
            Send(frame, "OnGUI");
            EndOfFrame();
        }

        static void Send(Behaviour[] frame, string message)
        {
            foreach (var b in frame) if (!b.destroyed && b.started && b.isActiveAndEnabled) Messages.Send(b, message);
        }

        /// <summary>Steps frames of 1/60 s until `seconds` have passed.</summary>
        public static void Run(float seconds)
        {
            int n = (int)Math.Ceiling(seconds / (1f / 60f) - 1e-4);
            for (int i = 0; i < n; i++) Step();
        }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        /// <summary>Mouse 0 pressed: GetMouseButtonDown(0) during the next frame, GetMouseButton(0) and touch 0 until PointerUp.</summary>
        public static void PointerDown(Vector3 screenPos)
        {
            Input.pointer = screenPos;
            Input.held = true;
            Input.down = true;
        }
        public static void PointerMove(Vector3 screenPos) => Input.pointer = screenPos;
        /// <summary>GetMouseButtonUp(0) (and touch 0) during the next frame.</summary>
        public static void PointerUp()
        {
            if (Input.held)
            {
                Input.held = false;
                Input.up = true;
            }
        }
        /// <summary>The touches Input reports (finger i at positions[i]); none = back to the pointer. mousePosition follows touch 0.</summary>
        public static void SetTouches(params Vector2[] positions)
        {
            Input.explicitTouches = positions.Length > 0 ? positions : null;
            if (Input.explicitTouches != null) Input.pointer = positions[0];
        }
        /// <summary>GetKeyUp(key) during the next frame.</summary>
        public static void ReleaseKey(KeyCode key) => Input.keysUp.Add(key);
        public static void SetInternet(bool reachable) =>
            Application.internetReachability = reachable ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        public static void SetSystemLanguage(SystemLanguage language) => Application.systemLanguage = language;
        /// <summary>The app goes to the background (true) or comes back (false): OnApplicationPause(paused) on every live behaviour.</summary>
        public static void Pause(bool paused)
        {
            foreach (var b in behaviours.ToArray())
                if (!b.destroyed && b.awoken) Messages.Send(b, "OnApplicationPause", paused);
        }
        /// <summary>Stores the values, then raises RemoteSettings.Updated.</summary>
        public static void UpdateRemoteSettings(IDictionary<string, object> values) => RemoteSettings.Store(values);

        static void EndOfFrame()
        {
            for (int i = 0; i < pendingDestroy.Count; i++)
                if (pendingDestroy[i].due <= Time.now + 1e-4)
                {
                    var obj = pendingDestroy[i].obj;
                    pendingDestroy.RemoveAt(i--);
                    DestroyNow(obj);
                }
            if (pendingScene >= 0) LoadPendingScene();
            Input.EndFrame();
        }

        static void LoadPendingScene()
        {
            int index = pendingScene;
            pendingScene = -1;
            foreach (var go in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToArray()) DestroyNow(go);
            Time.sinceLoad = 0;
            LoadedScene = index;
            var ops = pendingOps.ToArray();
            pendingOps.Clear();
            foreach (var op in ops) op.Complete();
            SceneLoaded?.Invoke(index);
        }

        internal static AsyncOperation RequestScene(int index)
        {
            pendingScene = index;
            var op = new AsyncOperation();
            pendingOps.Add(op);
            return op;
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (!ReferenceEquals(obj, null)) pendingDestroy.Add((obj, Time.now + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            switch (obj)
            {
                case GameObject go:
                    if (go.inScene && go.activeInHierarchy) Deactivate(go);
                    Teardown(go);
                    go.transform.parent?.children.Remove(go.transform);
                    break;
                case Component c:
                    if (c is Behaviour b)
                    {
                        if (b.onEnabled) Disable(b);
                        if (b.awoken) Messages.Send(b, "OnDestroy");
                        Forget(b);
                    }
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
        }

        static void Teardown(GameObject go)
        {
            foreach (var c in go.components.ToArray()) if (c is Behaviour b && b.awoken) Messages.Send(b, "OnDestroy");
            foreach (var child in go.transform.children.ToArray()) Teardown(child.gameObject);
            foreach (var c in go.components)
            {
                c.destroyed = true;
                if (c is Behaviour b) Forget(b);
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        static void Forget(Behaviour b)
        {
            behaviours.Remove(b);
            if (b is MonoBehaviour m)
            {
                StopCoroutines(m);
                invokes.RemoveAll(i => i.target == (object)m);
            }
        }

        internal static void StopCoroutines(MonoBehaviour m)
        {
            foreach (var c in coroutines.Where(c => c.owner == (object)m).ToArray()) c.Stop();
        }

        /// <summary>Puts a new hierarchy into the scene and wakes it if active.</summary>
        internal static void Register(GameObject root)
        {
            foreach (var g in root.SelfAndDescendants(true))
            {
                g.inScene = true;
                objects.Add(g);
                behaviours.AddRange(g.components.OfType<Behaviour>());
            }
            if (root.activeInHierarchy) Activate(root);
        }

        /// <summary>The object became active in the hierarchy: Awake (once) and OnEnable on it and its active children.</summary>
        internal static void Activate(GameObject go)
        {
            foreach (var b in go.components.OfType<Behaviour>().ToArray())
                if (!b.destroyed && go.activeInHierarchy) Awaken(b);
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf && go.activeInHierarchy) Activate(child.gameObject);
        }

        internal static void Awaken(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Messages.Send(b, "Awake");
            }
            if (b.enabled && !b.onEnabled && !b.destroyed && b.gameObject.activeInHierarchy) Enable(b);
        }

        internal static void Enable(Behaviour b)
        {
            b.onEnabled = true;
            b.OnEngineEnable();
            Messages.Send(b, "OnEnable");
        }
        internal static void Disable(Behaviour b)
        {
            b.onEnabled = false;
            Messages.Send(b, "OnDisable");
        }

        /// <summary>The object became inactive: OnDisable on it and its children; their coroutines stop.</summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (var b in go.components.OfType<Behaviour>().ToArray())
            {
                if (b.onEnabled) Disable(b);
                if (b is MonoBehaviour m) StopCoroutines(m);
            }
            foreach (var child in go.transform.children.ToArray()) if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static IEnumerable<Object> SceneObjectsOfType(Type type, bool includeInactive = false)
        {
            foreach (var go in objects.ToArray())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (var c in go.components) if (type.IsInstanceOfType(c)) yield return c;
            }
        }
    }

    public enum SystemLanguage
    {
        Chinese, English, French, German, Indonesian, Italian, Japanese, Korean, Portuguese, Russian, Spanish, Turkish, Ukrainian,
        ChineseSimplified, ChineseTraditional,
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    /// <summary>The running application, as the host sees it.</summary>
    public static class Application
    {
        internal static readonly string dataDir = Path.Combine(Path.GetTempPath(), "engine-standin-" + Environment.ProcessId);

        public static int targetFrameRate { get; set; }
        public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>The device language: English unless Host.SetSystemLanguage says otherwise.</summary>
        public static SystemLanguage systemLanguage { get; internal set; } = SystemLanguage.English;
        /// <summary>A folder of its own under the temp directory, created on demand.</summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(dataDir);
                return dataDir;
            }
        }
        public static void Quit() => Host.QuitRequested = true;
        public static void LoadLevel(int index) => SceneManager.LoadScene(index);
        public static AsyncOperation LoadLevelAsync(int index) => SceneManager.LoadSceneAsync(index);
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    /// <summary>Scene loads happen at the end of the frame; Host.SceneLoaded builds the scene.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Host.RequestScene(sceneBuildIndex);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => Host.RequestScene(sceneBuildIndex);
    }
}
