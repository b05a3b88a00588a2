// Stand-in for the TouchKit plug-in: the registry that feeds the recognizers from Input.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the recognizers. Its hidden object "_auto_TouchKit", made on the first
/// addGestureRecognizer and kept across scene loads, reads mouse button 0 each frame.
/// </summary>
public class TouchKit : MonoBehaviour
{
    private static TouchKit _instance;
    private static readonly List<TKAbstractGestureRecognizer> _recognizers = new List<TKAbstractGestureRecognizer>();
    private static bool _enabled = true;

    public static void addGestureRecognizer(TKAbstractGestureRecognizer recognizer)
    {
        if (_instance == null)
        {
            // A fresh host (or none yet): recognizers of a former one are gone with it.
            _recognizers.Clear();
            _enabled = true;
            var go = new GameObject("_auto_TouchKit");
            DontDestroyOnLoad(go);
            _instance = go.AddComponent<TouchKit>();
        }
        if (!_recognizers.Contains(recognizer))
        {
            _recognizers.Add(recognizer);
        }
    }

    public static void removeGestureRecognizer(TKAbstractGestureRecognizer recognizer)
    {
        _recognizers.Remove(recognizer);
    }

    /// <summary>Turns all recognizers off or back on, leaving each one's own flag alone.</summary>
    public static void enabledGestureRecognizers(bool enabled)
    {
        _enabled = enabled;
    }

    private void Update()
    {
        if (!_enabled)
        {
            return;
        }
        Vector2 point = Input.mousePosition;
        bool began = Input.GetMouseButtonDown(0), held = Input.GetMouseButton(0), ended = Input.GetMouseButtonUp(0);
        // A copy, as a handler may add or remove recognizers.
        foreach (var r in _recognizers.ToArray())
        {
            if (!r.enabled)
            {
                continue;
            }
            if (began)
            {
                r.TouchesBegan(point);
            }
            else if (held)
            {
                r.TouchesMoved(point);
            }
            if (ended)
            {
                r.TouchesEnded(point);
            }
        }
    }
}
