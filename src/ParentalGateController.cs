using System;
using UnityEngine;

/// <summary>
/// The parental gate view: asks the sum of two numbers (shown in its TextMesh) with three answer
/// choices. The parent answers by tapping a choice child (Answer(int)) or dismisses it by tapping
/// the close child (Close()). A right answer runs the success callback, a wrong one the reject
/// callback, a dismissal the close callback; each closes the gate. The ParentalGateView flag is
/// set while it lives.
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
        gameObject.AddComponent<TextMesh>().text = question;
        // The choices in a row under the question, the close child above on the right; all in
        // front of the view below.
        for (int i = 0; i < choices.Length; i++)
        {
            ParentalGateButton button = AddButton("Choice" + i, new Vector3(i - 1, -1, -1));
            button.choice = choices[i];
            button.gameObject.AddComponent<TextMesh>().text = choices[i].ToString();
        }
        AddButton("Close", new Vector3(1.5f, 1, -1)).isClose = true;
    }

    private ParentalGateButton AddButton(string name, Vector3 localPosition)
    {
        var go = new GameObject(name, typeof(BoxCollider));
        go.transform.SetParent(transform, false);
        go.transform.localPosition = localPosition;
        return go.AddComponent<ParentalGateButton>();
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
