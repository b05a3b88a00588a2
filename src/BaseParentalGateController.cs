using UnityEngine;

/// <summary>
/// Base of the parental-gate style views; a subclass sets _isDestroying once the view has started
/// to close, so later answers are ignored.
/// </summary>
public abstract class BaseParentalGateController : MonoBehaviour
{
	protected bool _isDestroying;
}
