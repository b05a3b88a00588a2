/*
 * Routes the Escape key: with a UI view open it closes that view, otherwise it sends Home_Esc to a
 * visible ButtonHome or spawns one exit view. CloseView finds the open view by matching each
 * AppUiViewInit's mode against AppState's flags and calls DoTouch on its CloseUIView, leaving
 * cross-promotion and parental-gate views open. After a close, Escape is ignored until the view
 * object is gone or a second has passed.
 */
using UnityEngine;
using SuperNumbers.Containers;

public class UIViewRecognizer : MonoBehaviour
{
	//-----
	// DATA BLOCK
	//-----
	private AppState _appState;

	bool _destroyingView = false;
	GameObject _viewObj;
	OpenUIView _exitView;
	float _timeClose = 0.0f;

	//-----
	// FUNCTIONS BLOCK
	//-----
	void CloseView()
	{
		// CheckCrossPromotionMode
		if ((_appState.uiViewMode & MageAppUIViewMode.CrossPromotionView) == MageAppUIViewMode.CrossPromotionView)
			return;

        var viewName = string.Empty; 
        // Every AppUiViewInit whose flags are all set matches, and the last one found wins.
        foreach (AppUiViewInit view in FindObjectsOfType<AppUiViewInit>())
            if ((_appState.uiViewMode & view.mode) == view.mode) viewName = view.name;
        
        // CheckParentalGateMode
        if ((_appState.uiViewMode & MageAppUIViewMode.ParentalGateView) == MageAppUIViewMode.ParentalGateView)
			return;

		_viewObj =  GameObject.Find(viewName);

		if (_viewObj != null)
		{
			CloseUIView closeUiView= _viewObj.GetComponentInChildren<CloseUIView>();

			if (closeUiView == null)
                return;

			closeUiView.Invoke("DoTouch", 0);
		}
        
		// The sound and the one-second guard also run when no view object is found, but not when
		// it lacks a CloseUIView.
		MgAudioHelper.Click();
		_destroyingView = true;
		_timeClose = Time.time;
	}

	//-----
	// UNITYENGINE FUNCTIONS BLOCK
	//-----
	void Start()
	{
		_appState = GlobalSingletonBehaviour<AppState>.instance;
		_exitView = GetComponent<OpenUIView>();
	}
	
	void Update()
	{
		if (_destroyingView)
		{
			if (_viewObj == null || Time.time - _timeClose > 1f)
			{
				_destroyingView = false;
				_viewObj = null;
			}
		}
		else if (Input.GetKeyUp(KeyCode.Escape))
		{
            if (_appState.uiViewMode != MageAppUIViewMode.DummyView)
			{
				// Escape is ignored while any button touch is in progress.
				if (ButtonWidget.countTouchInProcess > 0)
					return;
				CloseView();
			}
            else
			{
				if (GameObject.Find("ExitView(Clone)") != null)
                {
	                return;
                }
				if (GameObject.Find("ButtonHome") != null && GameObject.Find("ButtonHome").activeSelf)
				{
					GameObject.Find("ButtonHome").GetComponent<PlayMakerFSM>().SendEvent("Home_Esc");
				}
				else
				{
					var exitViewObj = Instantiate(ContainerSingletone.instance.exitView);
					exitViewObj.transform.SetParent(Camera.main.transform.GetChild(0));
					exitViewObj.transform.localPosition = new Vector3(0, 0, 10);
				}
			}
		}
	}

	void OnDestroy()
	{
		_appState = null;
		_exitView = null;
		_viewObj = null;
	}
}
