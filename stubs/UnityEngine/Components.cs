// Stand-in for Unity's engine: built-in components (Camera, colliders and raycasts, audio, text, Animator, SortingGroup, UI.Text).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { SolidColor }

    /// <summary>An orthographic camera: the view is 2*orthographicSize high and aspect times that wide, centred on the camera.</summary>
    public class Camera : Behaviour
    {
        float? aspectField;

        public float orthographicSize { get; set; } = 5f;
        public float aspect { get => aspectField ?? (float)Screen.width / Screen.height; set => aspectField = value; }
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; }
        public CameraClearFlags clearFlags { get; set; }
        public float nearClipPlane { get; } = 0.3f;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main => Enabled().FirstOrDefault(c => c.CompareTag("MainCamera"));
        public static Camera[] allCameras => Enabled().ToArray();
        public static int allCamerasCount => Enabled().Count();
        static IEnumerable<Camera> Enabled() => Host.behaviours.OfType<Camera>().Where(c => !c.destroyed && c.isActiveAndEnabled);

        /// <summary>Screen pixels to world; z is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float x = (p.x / pixelWidth * 2f - 1f) * orthographicSize * aspect;
            float y = (p.y / pixelHeight * 2f - 1f) * orthographicSize;
            return transform.position + transform.rotation * new Vector3(x, y, p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (w - transform.position);
            return new Vector3((v.x / (orthographicSize * aspect) + 1f) / 2f * pixelWidth, (v.y / orthographicSize + 1f) / 2f * pixelHeight, v.z);
        }

        /// <summary>A ray from the screen point on the near plane, along the camera's forward.</summary>
        public Ray ScreenPointToRay(Vector3 p) =>
            new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.forward);
    }

    /// <summary>A collider; only BoxCollider has a shape here.</summary>
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            if (!enabled || !go.activeInHierarchy || !Intersect(ray, out float d) || d > maxDistance) return false;
            hitInfo = new RaycastHit { distance = d, collider = this };
            return true;
        }

        internal virtual bool Intersect(Ray ray, out float distance)
        {
            distance = 0;
            return false;
        }
    }

    /// <summary>A box of `size` around `center`, in the object's local space.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        /// <summary>Slab test in local space; the ray parameter stays the world distance.</summary>
        internal override bool Intersect(Ray ray, out float distance)
        {
            distance = 0;
            Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float e = Mathf.Abs(size[i]) / 2f;
                if (Mathf.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < -e || o[i] > e) return false;
                    continue;
                }
                float t1 = (-e - o[i]) / d[i], t2 = (e - o[i]) / d[i];
                tmin = Mathf.Max(tmin, Mathf.Min(t1, t2));
                tmax = Mathf.Min(tmax, Mathf.Max(t1, t2));
            }
            if (tmax < tmin || tmax < 0) return false;
            distance = Mathf.Max(tmin, 0f);
            return true;
        }
    }

    /// <summary>Raycasts against the enabled colliders of active scene objects.</summary>
    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            var hits = RaycastAll(ray);
            hitInfo = hits.Length > 0 ? hits[0] : default;
            return hits.Length > 0;
        }

        /// <summary>All hits, nearest first.</summary>
        static RaycastHit[] RaycastAll(Ray ray)
        {
            var hits = new List<RaycastHit>();
            foreach (var go in Host.objects.ToArray())
                if ((DefaultRaycastLayers & (1 << go.layer)) != 0)
                    foreach (var c in go.components.OfType<Collider>())
                        if (c.Raycast(ray, out var hit, Mathf.Infinity)) hits.Add(hit);
            return hits.OrderBy(h => h.distance).ToArray();
        }

        internal static Bounds WorldBounds(Transform t, Bounds local)
        {
            Vector3 min = local.min, max = local.max;
            var b = new Bounds(t.TransformPoint(min), Vector3.zero);
            for (int i = 1; i < 8; i++)
                b.Encapsulate(t.TransformPoint(new Vector3((i & 1) != 0 ? max.x : min.x, (i & 2) != 0 ? max.y : min.y, (i & 4) != 0 ? max.z : min.z)));
            return b;
        }
    }

    /// <summary>Unity's built-in layers by name.</summary>
    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public static int NameToLayer(string layerName) => System.Array.IndexOf(names, layerName) is int i && i >= 0 && layerName != "" ? i : -1;
    }

    /// <summary>A sound asset; `length` in seconds.</summary>
    public sealed class AudioClip : Object
    {
        public float length { get; internal set; }
        public int samples { get; internal set; }
        public int frequency { get; internal set; } = 44100;
    }

    /// <summary>Plays clips; playing lasts the clip's length (forever when looping). Plays are recorded in Host.PlayedClips.</summary>
    public class AudioSource : Behaviour
    {
        bool playing;
        float startTime, oneShotEnd;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying => playing && clip != null && (loop || (Time.time - startTime) * Mathf.Abs(pitch) < clip.length) || Time.time < oneShotEnd;

        public void Play()
        {
            if (clip == null) return;
            playing = true;
            startTime = Time.time;
            Host.PlayedClips.Add(clip);
        }
        public void Stop()
        {
            playing = false;
            oneShotEnd = 0;
        }
        /// <summary>One-shots count in isPlaying until they end, and Stop cuts them, as in Unity.</summary>
        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null) return;
            Host.PlayedClips.Add(clip);
            oneShotEnd = Mathf.Max(oneShotEnd, Time.time + clip.length / Mathf.Max(Mathf.Abs(pitch), 0.01f));
        }

        /// <summary>Plays the clip from a temporary "One shot audio" object that is destroyed when the clip ends.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            if (clip == null) return;
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            var src = go.AddComponent<AudioSource>();
            src.clip = clip;
            src.Play();
            Object.Destroy(go, clip.length);
        }
    }

    /// <summary>3D text; holds the text.</summary>
    public class TextMesh : Component
    {
        public string text { get; set; }
    }

    /// <summary>Mecanim animator; only its enabled state matters here.</summary>
    public class Animator : Behaviour { }
}

namespace UnityEngine.Rendering
{
    /// <summary>Groups renderers for sorting.</summary>
    public class SortingGroup : Behaviour { }
}

namespace UnityEngine.UI
{
    /// <summary>UI text.</summary>
    public class Text : MonoBehaviour { }
}
