using UnityEngine;

/// <summary>
/// Close button of a view: a tap destroys the view it sits in, that is the nearest parent with an
/// AppUiViewInit (the view's mode marker), or the top of its hierarchy when there is none.
/// </summary>
public class CloseUIView : ButtonWidget
{
	protected override void DoTouch()
	{
		AppUiViewInit view = GetComponentInParent<AppUiViewInit>();
		Transform root = transform;
		while (root.parent != null) root = root.parent;
		Destroy(view != null ? view.gameObject : root.gameObject);
	}
}
