/*
 * Starts loading the main scene through AppState once this object's Animation stops playing. A
 * static first-run flag outlives scene reloads: the first pass checks a loader code (0 continues,
 * -1 shows a storage message, -2 reloads scene 0 after two seconds), while later passes stop the
 * animation in Awake and unload unused assets instead.
 */
using UnityEngine;
using System.Collections;

public class LoadScene : MonoBehaviour
{
	//-----
	// DATA BLOCK
	//-----
	static bool _isFirstRun = true;

	bool _isLoadingLevel;
	Animation _thisAnim;
	TextMesh _errorMessage;

	//-----
	// FUNCTIONS BLOCK
	//-----
	IEnumerator AsyncLoadLevel()
	{
		// With _thisAnim cleared and the flag set, Update cannot start this coroutine a second
		// time.
		if (_isLoadingLevel)
			yield break;

		_isLoadingLevel = true;
		_thisAnim = null;

		AppState appState = GlobalSingletonBehaviour<AppState>.instance;

		if (_isFirstRun) {
			int loaderCode = ObbDownloader();
			
			//-- no error - right!
			if (loaderCode == 0) {
				_isFirstRun = false;
				yield return new WaitForSeconds(0.2f);
			}
			else {
				//-- error - storage access
				if (loaderCode == -1) {
					if (_errorMessage != null) _errorMessage.text = "External storage is not available!";
					StartCoroutine( WaitQuit(5) );
				}
				//-- error - obb not found
				else if (loaderCode == -2) {
					yield return new WaitForSeconds(2.0f);
					Application.LoadLevel(0);
				}

				//-- other or error result - EXIT!
				yield break;
			}
		}
		else {
			Resources.UnloadUnusedAssets();
		}

		// Both paths wait 0.2 s here, so a first run with code 0 waits 0.4 s in total.
		yield return new WaitForSeconds(0.2f);
		appState.LoadScene( AppSettings.instance.scene.mainIndex );
	}


	int ObbDownloader()
	{
		return 0;
	}

	IEnumerator WaitQuit(int timeToWait)
	{
		yield break;
	}
	

	//-----
	// UNITYENGINE FUNCTIONS BLOCK
	//-----
	void Awake()
	{
		_thisAnim = null;
		_errorMessage = null;
		_isLoadingLevel = false;

		_thisAnim = GetComponent<Animation>();
		GameObject errFind = GameObject.Find("errorMessage");
		if (errFind != null) _errorMessage = errFind.GetComponent<TextMesh>();

		if (_isFirstRun == false && _thisAnim != null) {
			_thisAnim.Stop();
		}
	}

	void Update()
	{
		if (_isLoadingLevel)
			return;

		if (_thisAnim != null && !_thisAnim.isPlaying)
			StartCoroutine( AsyncLoadLevel() );
	}
}
