// Stand-in for the TouchKit plug-in: the gesture recognizers.
using System;
using UnityEngine;

/// <summary>
/// Base of the recognizers. TouchKit feeds each enabled one the pointer of every frame.
/// </summary>
public abstract class TKAbstractGestureRecognizer
{
    public bool enabled = true;
    /// <summary>Touches that begin outside it are ignored; null means the whole screen.</summary>
    public TKRect? boundaryFrame;
    public TKGestureRecognizerState state = TKGestureRecognizerState.Possible;
    protected Vector2 _touchLocation;

    public Vector2 touchLocation()
    {
        return _touchLocation;
    }

    protected bool IsInBoundary(Vector2 point)
    {
        return !boundaryFrame.HasValue || boundaryFrame.Value.Contains(point);
    }

    internal abstract void TouchesBegan(Vector2 point);
    internal virtual void TouchesMoved(Vector2 point) { _touchLocation = point; }
    internal abstract void TouchesEnded(Vector2 point);
}

/// <summary>
/// A press and release within maxDuration seconds that moves at most maxMove pixels.
/// </summary>
public class TKTapRecognizer : TKAbstractGestureRecognizer
{
    public event Action<TKTapRecognizer> gestureRecognizedEvent;
    private readonly float _maxDuration;
    private readonly float _maxMove;
    private float _startTime;
    private Vector2 _startPoint;

    public TKTapRecognizer(float maxDuration, float maxMove)
    {
        _maxDuration = maxDuration;
        _maxMove = maxMove;
    }

    internal override void TouchesBegan(Vector2 point)
    {
        if (!IsInBoundary(point))
        {
            return;
        }
        _startTime = Time.time;
        _startPoint = _touchLocation = point;
        state = TKGestureRecognizerState.Began;
    }

    internal override void TouchesMoved(Vector2 point)
    {
        base.TouchesMoved(point);
        if (state == TKGestureRecognizerState.Began && Vector2.Distance(point, _startPoint) > _maxMove)
        {
            state = TKGestureRecognizerState.FailedOrEnded;
        }
    }

    internal override void TouchesEnded(Vector2 point)
    {
        TouchesMoved(point);
        if (state == TKGestureRecognizerState.Began && Time.time - _startTime <= _maxDuration)
        {
            state = TKGestureRecognizerState.Recognized;
            gestureRecognizedEvent?.Invoke(this);
        }
        state = TKGestureRecognizerState.Possible;
    }
}

/// <summary>
/// Reports every touch that begins inside its rectangle.
/// </summary>
public class TKAnyTouchRecognizer : TKAbstractGestureRecognizer
{
    public event Action<TKAnyTouchRecognizer> onEnteredEvent;

    public TKAnyTouchRecognizer(TKRect frame)
    {
        boundaryFrame = frame;
    }

    internal override void TouchesBegan(Vector2 point)
    {
        if (!IsInBoundary(point))
        {
            return;
        }
        _touchLocation = point;
        state = TKGestureRecognizerState.Began;
        onEnteredEvent?.Invoke(this);
    }

    internal override void TouchesEnded(Vector2 point)
    {
        _touchLocation = point;
        state = TKGestureRecognizerState.Possible;
    }
}
