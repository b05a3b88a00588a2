using UnityEngine;

/// <summary>
/// Button widget whose tap runs the subclass's DoAction.
/// </summary>
public abstract class BaseSelectedButtonWidget : ButtonWidget
{
	protected abstract void DoAction();

	protected override void DoTouch()
	{
		DoAction();
	}
}
