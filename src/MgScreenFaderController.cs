using Mage.Effects;
using UnityEngine;

/// <summary>
/// A full-screen black quad in front of Camera.main whose alpha goes from 1 to 0 (In; the fader is
/// removed at the end) or from 0 to 1 (Out; the screen stays dark) over the given time. The
/// Continued modes start from the alpha the running fade has reached.
/// </summary>
public class MgScreenFaderController : MonoBehaviour
{
    private static MgScreenFaderController _current;

    private Material _material;
    private float _from;
    private float _to;
    private float _duration;
    private float _time;

    /// <summary>
    /// Starts the fade on the running fader or a new one; null when there is no main camera.
    /// </summary>
    public static MgScreenFaderController Run(MageAppFadingMode mode, float seconds)
    {
        bool fadeIn = mode == MageAppFadingMode.In || mode == MageAppFadingMode.InContinued;
        bool continued = mode == MageAppFadingMode.InContinued || mode == MageAppFadingMode.OutContinued;
        if (_current == null)
        {
            Camera cam = Camera.main;
            if (cam == null)
                return null;
            _current = Create(cam);
            continued = false;
        }
        _current._from = continued ? _current._material.color.a : (fadeIn ? 1f : 0f);
        _current._to = fadeIn ? 0f : 1f;
        _current._duration = seconds;
        _current._time = 0f;
        _current.SetAlpha(_current._from);
        return _current;
    }

    private static MgScreenFaderController Create(Camera cam)
    {
        var go = new GameObject("_ScreenFader");
        go.transform.SetParent(cam.transform, false);
        float height = cam.orthographicSize * 2f;
        go.transform.localPosition = new Vector3(0f, 0f, 1f);
        go.transform.localScale = new Vector3(height * cam.aspect, height, 1f);
        var mesh = new Mesh();
        mesh.vertices = new[] { new Vector3(-0.5f, -0.5f, 0f), new Vector3(-0.5f, 0.5f, 0f), new Vector3(0.5f, 0.5f, 0f), new Vector3(0.5f, -0.5f, 0f) };
        mesh.triangles = new[] { 0, 1, 2, 0, 2, 3 };
        go.AddComponent<MeshFilter>().mesh = mesh;
        var fader = go.AddComponent<MgScreenFaderController>();
        var renderer = go.AddComponent<MeshRenderer>();
        renderer.material = new Material(Shader.Find("Sprites/Default"));
        fader._material = renderer.material;
        return fader;
    }

    private void SetAlpha(float alpha)
    {
        _material.color = new Color(0f, 0f, 0f, alpha);
    }

    private void Update()
    {
        _time += Time.deltaTime;
        float k = _duration > 0f ? Mathf.Clamp01(_time / _duration) : 1f;
        SetAlpha(Mathf.Lerp(_from, _to, k));
        if (k >= 1f && _to <= 0f)
        {
            if (_current == this)
                _current = null;
            Destroy(gameObject);
        }
    }
}
