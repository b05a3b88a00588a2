/*
 * Loads levelToLoad via the scene's SceneFader when the logo is tapped or the Stage_End message
 * arrives, with both triggers ignored for one second after Start. Awake enables the box collider
 * and reads the InputMT instance; Start reads AppState, caps the frame rate at 60 and subscribes.
 */
using Beldero.Utils;
using UnityEngine;

public class LogoTap : MonoBehaviour 
{
	//-----
	// DATA BLOCK
	//-----
	public int levelToLoad = 1;

	bool __lockProcess=false;
	bool __lockTap=true;

	//-----
	// FUNCTIONS BLOCK
	//-----
	void DoTap()
	{
		if (__lockTap) return;
		// __lockProcess is set only once, so a single load request goes out per instance.
		if (__lockProcess) return;

		__lockProcess = true;
		SceneFader sceneFader = SceneObjects.FirstComponent<SceneFader>(true, true);
		if (sceneFader != null) sceneFader.LoadScene( levelToLoad );
	}

	//-----
	// UNITYENGINE FUNCTIONS BLOCK
	//-----
	void OnEndScenario()
	{
		DoTap();
	}

	void Awake()
	{
		BoxCollider collider = GetComponent<BoxCollider>();
		if (collider) collider.enabled = true;

		InputMT dummy = MonoBehaviourSingleton<InputMT>.Instance;
	}

	// Use this for initialization
	void Start ()
	{
        Application.targetFrameRate = 60;
		AppState dummy = GlobalSingletonBehaviour<AppState>.instance;

		Messenger.AddListener( ScenarioStages.Stage_End.EventName, OnEndScenario );

		StartCoroutine(MgCoroutineHelper.WaitThenCallback(1F, delegate() {
			__lockTap = false;
		}));
	}

	void OnMouseDownMT()
	{
		DoTap();
	}

	void OnDestroy()
	{
		if (Messenger.eventTable.ContainsKey( ScenarioStages.Stage_End.EventName ))
			Messenger.RemoveListener( ScenarioStages.Stage_End.EventName, OnEndScenario );
	}
}
