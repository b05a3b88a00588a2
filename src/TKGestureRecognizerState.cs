/// <summary>
/// Represents the state of a gesture recognizer after touch(es) input was processed
/// </summary>
public enum TKGestureRecognizerState
{
	/// <summary>
	/// A touch event is available. If normal touch processing fails, the recognizer will enter the Failed state
	/// </summary>
	Possible,

	/// <summary>
	/// The state was changed to Possible and the code passed the tests that define this recognizer
	/// </summary>
	Began,

	/// <summary>
	/// The touches do not belong to this recognizer or the touches changed their state in an unrecognized way
	/// </summary>
	FailedOrEnded,

	/// <summary>
	/// Instantaneous recognizers will use this instead of Changed. Tests passed and the gesture was recognized. Will not receive any more touch events.
	/// </summary>
	RecognizedAndStillRecognizing,

	/// <summary>
	/// Recognizers will enter this state from the Began state when tests pass. Will not receive any more touch events.
	/// </summary>
	Recognized
}
