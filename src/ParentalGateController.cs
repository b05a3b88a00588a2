using System;
using UnityEngine;

/// <summary>
/// The parental gate view: asks the sum of two numbers with three answer choices (shown in its
/// TextMesh). The parent answers through Answer(int) or dismisses it through Close(). A right
/// answer runs the success callback, a wrong one the reject callback, a dismissal the close
/// callback; each closes the gate. The ParentalGateView flag is set while it lives.
/// </summary>
public class ParentalGateController : BaseParentalGateController
{
    public int first;
    public int second;
    /// <summary>
    /// The answer choices in the order shown; one of them is first + second.
    /// </summary>
    public int[] choices;

    private Action<MonoBehaviour> _success;
    private Action<MonoBehaviour> _reject;
    private Action<MonoBehaviour> _close;

    public bool isClosing
    {
        get { return _isDestroying; }
    }

    public string question
    {
        get { return first + " + " + second + " = ?"; }
    }

    internal void Init(Action<MonoBehaviour> success, Action<MonoBehaviour> reject, Action<MonoBehaviour> close)
    {
        _success = success;
        _reject = reject;
        _close = close;
        first = UnityEngine.Random.Range(2, 10);
        second = UnityEngine.Random.Range(2, 10);
        int right = first + second;
        // The wrong choices sit one to three away on either side of the right one.
        int below = right - UnityEngine.Random.Range(1, 4);
        int above = right + UnityEngine.Random.Range(1, 4);
        int slot = UnityEngine.Random.Range(0, 3);
        choices = slot == 0 ? new[] { right, below, above } : slot == 1 ? new[] { below, right, above } : new[] { below, above, right };
        gameObject.AddComponent<TextMesh>().text = question + "\n" + string.Join("   ", choices);
    }

    public void Answer(int value)
    {
        if (_isDestroying)
            return;
        Action<MonoBehaviour> callback = value == first + second ? _success : _reject;
        Shut();
        if (callback != null)
            callback(this);
    }

    public void Close()
    {
        if (_isDestroying)
            return;
        Shut();
        if (_close != null)
            _close(this);
    }

    private void Shut()
    {
        _isDestroying = true;
        Destroy(gameObject);
    }

    private void Awake()
    {
        AppState.instance.uiViewMode |= MageAppUIViewMode.ParentalGateView;
    }

    private void OnDestroy()
    {
        AppState.instance.uiViewMode &= ~MageAppUIViewMode.ParentalGateView;
    }
}
