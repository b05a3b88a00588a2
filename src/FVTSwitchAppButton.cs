/*
 * Makes a collider-bearing object act as a full-screen tap target. Two frames after Awake it
 * registers a tap recognizer and an any-touch recognizer covering the whole screen, and each tap
 * is tested by raycast against this object's collider. A hit broadcasts OpenApp on mg_fvtAction,
 * and a miss broadcasts CloseUIView or quits. Meanwhile an optional coroutine wobbles the button's
 * scale at random idle intervals until the first touch arrives. OnDestroy restores the multitouch
 * setting and removes both recognizers.
 */
using MTK;
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Collider))]
[DisallowMultipleComponent]
public class FVTSwitchAppButton : MonoBehaviour
{
  private float _startTime;
  private TKTapRecognizer _recognizerTap;
  private TKAnyTouchRecognizer _recognizer;
  /// <summary>
  /// Holds the multitouch setting read before it is forced on; OnDestroy writes it back.
  /// </summary>
  private bool __multiTouchState;
  private bool _isDestroying;
  /// <summary>
  /// Set by any touch or recognized tap; it stops the wobble and leaves the button at
  /// selectedScale.
  /// </summary>
  private bool _isLeaveTouch;
  private Vector2 _mousePos2D;
  private Vector3 _mousePos3D;
  private Collider _collider;
  private Ray _ray;
  /// <summary>
  /// The lower bound, in seconds, of the random wait before each wobble.
  /// </summary>
  public float inactivityTime = 2f;
  private Vector3 _initialScale = Vector3.one;

  /// <summary>
  /// Активирует эффект по прошествии определенного времени
  /// </summary>
  public bool enabledEffect = true;


  public Camera workCamera;

  [Header("Wobble effect кнопки:")]
  public TouchEffectParameters touchEffect = new TouchEffectParameters();
  /// <summary>
  /// True while the wobble coroutine runs; it blocks a second copy, and the first touch clears it
  /// to end the outer loop.
  /// </summary>
  private bool __asyncReaction;


  private IEnumerator AsyncInitRecognizer()
  {
    if (_recognizerTap != null)
    {
      yield break;
    }
    // Recognizers exist only from two frames after Awake, which is why OnDestroy checks them for
    // null.
    yield return null;
    yield return null;
    __multiTouchState = Input.multiTouchEnabled;
    Input.multiTouchEnabled = true;
    var boundary = new TKRect(0, 0, Screen.width, Screen.height);
    _recognizer = new TKAnyTouchRecognizer(boundary);
    _recognizer.onEnteredEvent += (r) =>
    {
      _isLeaveTouch = true;
      __asyncReaction = false;

    };

    _recognizerTap = new TKTapRecognizer(0.7f, 6);
    _recognizerTap.boundaryFrame = boundary;
    _recognizerTap.gestureRecognizedEvent += (r) =>
    {
      if (_isDestroying)
      {
        return;
      }

      _mousePos2D = r.touchLocation();
      _mousePos3D = new Vector3(_mousePos2D.x, _mousePos2D.y, 0);
      // The tap point becomes a ray from workCamera, tested only against this object's own
      // collider up to 10000 units.
      _ray = workCamera.ScreenPointToRay(_mousePos3D);

      RaycastHit hit;
      if (_collider.Raycast(_ray, out hit, 10000f))
      {
        if (r.state == TKGestureRecognizerState.Recognized)
        {
          _isLeaveTouch = true;

          MgAudioHelper.Click();

          // Broadcast is sent only when mg_fvtAction has an entry in the event table.
          if (Messenger.eventTable.ContainsKey("mg_fvtAction"))
          {
            Messenger.Broadcast("mg_fvtAction", FVTAction.OpenApp);
          }
        }
      }
      else if (r.state == TKGestureRecognizerState.Recognized)
      {
        // A tap outside the collider dismisses the view, and _isDestroying makes this handler
        // ignore any later tap.
        _isDestroying = true;
        _isLeaveTouch = true;
        if (Messenger.eventTable.ContainsKey("mg_fvtAction"))
        {
          Messenger.Broadcast("mg_fvtAction", FVTAction.CloseUIView);
        }
        else
        {
          Application.Quit();// fall back если не перешло событие
        }
      }
    };

    TouchKit.addGestureRecognizer(_recognizerTap);
    TouchKit.addGestureRecognizer(_recognizer);
    _recognizer.enabled = true;
    _recognizerTap.enabled = true;
  }

  private IEnumerator AsyncReactionEffect()
  {
    if (__asyncReaction)
    {
      yield break;
    }
    __asyncReaction = true;
    var isReaction = false;

    while (__asyncReaction)
    {
      // With inactivityTime = 2, the wait is a random value between 2 and 4.1 seconds.
      float waitSeconds = UnityEngine.Random.Range(inactivityTime, inactivityTime + 2.1f);
      yield return new WaitForSeconds(waitSeconds);
      _startTime = Time.time;
      isReaction = true;

      while (isReaction && !_isLeaveTouch)
      {
        // Each frame starts again from the initial scale multiplied component-wise by extraScale.
        var scale = Vector3.Scale(_initialScale, touchEffect.extraScale);
        // t is 0 when the wobble starts and 1 after touchEffect.duration seconds; for example,
        // duration 0.5 gives t = 0.4 after 0.2 s.
        float t = (Time.time - _startTime) / touchEffect.duration;
        // The returned flag decides whether this frame's scale is applied and whether the inner
        // loop continues.
        isReaction = touchEffect.WobbleReaction(t, ref scale);
        if (isReaction)
        {
          transform.localScale = scale;
        }
        yield return null;
      }
      isReaction = false;
      // A touched button keeps selectedScale; otherwise the button returns to its initial scale
      // before the next wait.
      if (_isLeaveTouch)
      {
        transform.localScale = touchEffect.selectedScale;
      }
      else
      {
        transform.localScale = _initialScale;
      }
    }
  }

  private void Awake()
  {
    // Captured before any wobble changes localScale, so it is the scale the button returns to.
    _initialScale = transform.localScale;
    _collider = GetComponent<Collider>();
    // Falls back to the first camera Unity reports when none is assigned.
    if (workCamera == null && Camera.allCamerasCount >= 1)
    {
      workCamera = Camera.allCameras[0];
    }
    StartCoroutine(AsyncInitRecognizer());
    if (enabledEffect)
    {
      StartCoroutine(AsyncReactionEffect());
    }
  }

  private void OnDestroy()
  {
    Input.multiTouchEnabled = __multiTouchState;
    if (_recognizer != null)
    {
      TouchKit.removeGestureRecognizer(_recognizer);
    }
    if (_recognizerTap != null)
    {
      TouchKit.removeGestureRecognizer(_recognizerTap);
    }
    _recognizer = null;
    _recognizerTap = null;
  }
}
