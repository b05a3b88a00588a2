using System;
using UnityEngine;

/// <summary>
/// Opens the parental gate view (one at a time) that asks the parent a check before an action.
/// </summary>
public class ParentalGateService : IParentalGateService
{
    private ParentalGateController _view;

    public bool CreateUIView(Action<MonoBehaviour> parentalGateSuccess)
    {
        return Open(parentalGateSuccess, null, null, null, Vector3.zero, Vector3.one);
    }

    public bool CreateUIView(Action<MonoBehaviour> parentalGateSuccess, Vector3 positionUIView)
    {
        return Open(parentalGateSuccess, null, null, null, positionUIView, Vector3.one);
    }

    public bool CreateUIView(Action<MonoBehaviour> parentalGateSuccess, Vector3 positionUIView, Vector3 localScaleUIView)
    {
        return Open(parentalGateSuccess, null, null, null, positionUIView, localScaleUIView);
    }

    public bool CreateUIView(Action<MonoBehaviour> parentalGateSuccess, Action<MonoBehaviour> parentalGateReject)
    {
        return Open(parentalGateSuccess, parentalGateReject, null, null, Vector3.zero, Vector3.one);
    }

    public bool CreateUIView(Action<MonoBehaviour> parentalGateSuccess, Action<MonoBehaviour> parentalGateReject, Vector3 positionUIView, Vector3 localScaleUIView)
    {
        return Open(parentalGateSuccess, parentalGateReject, null, null, positionUIView, localScaleUIView);
    }

    public bool CreateUIView2(Action<MonoBehaviour> parentalGateSuccess, GameObject parentUIView = null, Action<MonoBehaviour> parentalGateReject = null)
    {
        return Open(parentalGateSuccess, parentalGateReject, null, parentUIView, Vector3.zero, Vector3.one);
    }

    public bool CreateUIView(Action<MonoBehaviour> parentalGateSuccess, Action<MonoBehaviour> parentalGateReject, Action<MonoBehaviour> parentalGateClose)
    {
        return Open(parentalGateSuccess, parentalGateReject, parentalGateClose, null, Vector3.zero, Vector3.one);
    }

    /// <summary>
    /// Closes the open gate as the parent's close would; false when none is open.
    /// </summary>
    public bool CloseUIView()
    {
        if (_view == null || _view.isClosing)
            return false;
        _view.Close();
        return true;
    }

    /// <summary>
    /// False while a gate is still open (or closing); the position is local to the parent when
    /// one is given.
    /// </summary>
    private bool Open(Action<MonoBehaviour> success, Action<MonoBehaviour> reject, Action<MonoBehaviour> close,
        GameObject parent, Vector3 position, Vector3 localScale)
    {
        if (_view != null)
            return false;
        var go = new GameObject("ParentalGateView");
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = position;
        go.transform.localScale = localScale;
        _view = go.AddComponent<ParentalGateController>();
        _view.Init(success, reject, close);
        return true;
    }
}
