/*
 * Sets this component's mode flags in AppState's shared uiViewMode on Start and clears those flags
 * on OnDestroy.
 */
using UnityEngine;

public class AppUiViewInit : MonoBehaviour
{
	//-----
	// DATA BLOCK
	//-----
	public MageAppUIViewMode mode = MageAppUIViewMode.DummyView;

	//-----
	// FUNCTIONS BLOCK
	//-----
	void Start()
	{
		GlobalSingletonBehaviour<AppState>.instance.uiViewMode |= mode;
	}

	void OnDestroy()
	{
		GlobalSingletonBehaviour<AppState>.instance.uiViewMode &= ~mode;
	}
}
