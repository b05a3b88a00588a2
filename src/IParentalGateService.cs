/*
 * Contract for showing and closing a UI view that reports its outcome through callbacks receiving
 * a MonoBehaviour. CreateUIView overloads combine a success callback with optional reject or close
 * callbacks and with position and scale vectors, while CreateUIView2 takes an optional parent
 * object and an optional reject callback. Every method returns a bool.
 */
using UnityEngine;

using System;

using Object = UnityEngine.Object;

public interface IParentalGateService
{
    /* 
     * Standard entry points
     * 
     */
    bool CreateUIView(Action<MonoBehaviour> parentalGateSuccess);
    bool CreateUIView(Action<MonoBehaviour> parentalGateSuccess, Vector3 positionUIView);
    bool CreateUIView(Action<MonoBehaviour> parentalGateSuccess, Vector3 positionUIView, Vector3 localScaleUIView);
    bool CreateUIView(Action<MonoBehaviour> parentalGateSuccess, Action<MonoBehaviour> parentalGateReject);
    bool CreateUIView(Action<MonoBehaviour> parentalGateSuccess, Action<MonoBehaviour> parentalGateReject, Vector3 positionUIView, Vector3 localScaleUIView);
    bool CreateUIView2(Action<MonoBehaviour> parentalGateSuccess, GameObject parentUIView = null, Action<MonoBehaviour> parentalGateReject = null);
    bool CloseUIView();
    bool CreateUIView(Action<MonoBehaviour> parentalGateSuccess, Action<MonoBehaviour> parentalGateReject, Action<MonoBehaviour> parentalGateClose);
}
