using UnityEngine;

/// <summary>
/// Base of the tappable UI widgets: an OnMouseDownMT (sent by InputMT) is a tap and runs DoTouch,
/// unless AppState.lockWidgets is set. A tap counts as in process until the pointer is released.
/// </summary>
public abstract class ButtonWidget : MonoBehaviour
{
	//-----
	// DATA BLOCK
	//-----
	public static int countTouchInProcess = 0;

	bool _inTouch;

	//-----
	// FUNCTIONS BLOCK
	//-----
	protected abstract void DoTouch();

	void EndTouch()
	{
		if (!_inTouch) return;
		_inTouch = false;
		countTouchInProcess--;
	}

	//-----
	// UNITYENGINE FUNCTIONS BLOCK
	//-----
	void OnMouseDownMT()
	{
		if (_inTouch || AppState.instance.lockWidgets) return;
		_inTouch = true;
		countTouchInProcess++;
		DoTouch();
	}

	void Update()
	{
		if (_inTouch && !Input.GetMouseButton(0)) EndTouch();
	}

	void OnDisable()
	{
		EndTouch();
	}
}
