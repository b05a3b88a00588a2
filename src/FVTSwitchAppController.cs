/*
 * Watches whether the app at the configured full-version URL is installed. When it is, the
 * controller destroys the scene's root objects and shows a switch-app overlay prefab. Requests
 * arrive as FVTAction values on mg_fvtAction: CreateUIView starts tracking, CloseUIView restarts
 * the scene, and OpenApp opens the other app or restarts. Resuming from pause repeats the check,
 * and a push notification arriving during the frame wait cancels that pass's overlay. A restart
 * destroys root objects, shows a blank white camera for a few frames, resets AppState and reloads
 * scene 0.
 */
using MTK;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class FVTSwitchAppController : GlobalSingletonBehaviour<FVTSwitchAppController>
{
  /// <summary>
  /// The number of frames RestartLevel waits between clearing objects and reloading scene 0.
  /// </summary>
  public const int frameWaitAsync = 3;
  /// <summary>
  /// Static so it survives the scene reload; it is cleared by the first restart and set back to
  /// true in DoDestroy, and DoAwake only tracks while it is true.
  /// </summary>
  private static bool __firstParce = true;
  private GameObject _uiView;
  /// <summary>
  /// Held from the moment all checks pass until the pass ends, so overlapping passes (resume plus
  /// CreateUIView) return at once.
  /// </summary>
  private bool _lockAsyncTap;
  private string _afvUrl = string.Empty;
  /// <summary>
  /// Set by a push notification; the next tracking pass to finish its frame wait consumes it and
  /// creates no overlay.
  /// </summary>
  private bool _pushOpened = false;


  private void RestartLevel()
  {
    if (__firstParce)
    {
      __firstParce = false;
    }
    if (Messenger.eventTable.ContainsKey("mg_SysRestartApp"))
    {
      Messenger.Broadcast("mg_SysRestartApp");
    }
    CleanAppObject();
    // A camera with cullingMask 0 draws nothing but its white clear color, keeping the screen
    // white while objects are gone and the scene loads.
    var tmpCamera = new GameObject("TmpCamera", typeof(Camera)).GetComponent<Camera>();
    tmpCamera.cullingMask = 0;
    tmpCamera.backgroundColor = Color.white;
    tmpCamera.clearFlags = CameraClearFlags.SolidColor;
    StartCoroutine(MgCoroutineHelper.WaitThenCallback(frameWaitAsync, () =>
    {
      if (tmpCamera != null)
      {
        tmpCamera.gameObject.SetActive(false);
        Destroy(tmpCamera);
        tmpCamera = null;
      }
      AppState.instance.ResetState();
      UnityEngine.SceneManagement.SceneManager.LoadScene(0);
    }));
  }

  private void CleanAppObject()
  {
    // FindObjectsOfType returns only active objects, so inactive roots are not destroyed.
    Transform[] transforms = GameObject.FindObjectsOfType<Transform>();

    if (transforms == null)
    {
      return;
    }

    // Every root object is kept only if it is this controller or a helper identified by exact name
    // or by the _auto_ or _autoGlobal_ prefix; all others are destroyed.
    var rootObjs =
      transforms.Where(
        item => item.parent == null && item.gameObject != gameObject &&
                item.gameObject.name != "prime[31]" && item.gameObject.name != "MessengerHelper" &&
                item.gameObject.name != "[DOTween]" &&
                !item.gameObject.name.StartsWith("_auto_") &&
                !item.gameObject.name.StartsWith("_autoGlobal_")).Select(item => item.gameObject);
    var roots = rootObjs.ToArray();
    if (roots != null)
    {
      for (int index = 0, count = roots.Length; index < count; index++)
      {
        // Deactivating first hides the object at once, since Destroy takes effect only at the end
        // of the frame.
        roots[index].SetActive(false);
        Destroy(roots[index]);
        roots[index] = null;
      }
    }
  }

  /// <summary>
  /// Асинхронно отслеживает наличие fvt приложения. После обнаружения приложения создает оверлей.
  /// </summary>
  private IEnumerator AsyncTrackApp(int waitFrames)
  {
    // The pass returns early when another pass is running, the overlay exists or the app is not
    // installed; the lock is taken only after all three checks pass.
    if (_lockAsyncTap)
    {
      yield break;
    }
    if (_uiView != null)
    {
      yield break;
    }
    if (!SysUtilsProxy.AppIsInstalled(_afvUrl))
    {
      yield break;
    }
    _lockAsyncTap = true;
// ReSharper disable once ForCanBeConvertedToForeach
// ReSharper disable once LoopCanBeConvertedToQuery
    for (int i = 0; i < waitFrames; i++)
    {
      yield return null;
    }
    // A push received during the wait cancels this pass: after 10 more frames both flags are
    // cleared and no overlay is made.
    if (_pushOpened)
    {
      for (int i = 0; i < 10; i++)
      {
        yield return null;
      }
      _pushOpened = false;
      _lockAsyncTap = false;
      yield break;
    }
    CleanAppObject();
    // The one-frame yield lets the Destroy calls complete before the overlay is instantiated.
    yield return null;
    DoCreateUIView();
    _lockAsyncTap = false;
  }

  private void OnPushOpened(string message, Dictionary<string,object> data)
  {
    _pushOpened = true;
  }

  private void OnAction(FVTAction action)
  {
    switch (action)
    {
      case FVTAction.CreateUIView:
        StartCoroutine(AsyncTrackApp(1));
        break;
      case FVTAction.CloseUIView:
        DoCloseUIView();
        break;
      case FVTAction.OpenApp:
        DoOpenApp();
        break;
      default:
        Debug.LogError("FVTSwitchAppController:OnAction not support " + action);
        break;
    }
  }

  private void DoCreateUIView()
  {
    if (_uiView != null)
    {
      return;
    }
    const string overlayPath = "UI/SwitchAppUIView";
    string prefabName = overlayPath;
    // Portrait screens load the variant with the _P suffix; for example, 768x1024 loads
    // UI/SwitchAppUIView_P.
    if (Screen.width < Screen.height)
    {
      prefabName += "_P";
    }
    var prefab = Resources.Load(prefabName);
    if (prefab == null)
    {
      return;
    }
    _uiView = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
    if (_uiView == null)
    {
      // If instantiation gives no GameObject, closing the view restarts the level.
      DoCloseUIView();
    }
  }

  private void DoCloseUIView()
  {
    // Clearing _uiView first lets a later tracking pass create a new overlay.
    _uiView = null;
    RestartLevel();
  }

  private void DoOpenApp()
  {
    // Installation is checked again, so a removed app leads to closing the view and a restart.
    if (SysUtilsProxy.AppIsInstalled(_afvUrl))
    {
      SysUtilsProxy.OpenApp(_afvUrl, true);
    }
    else
    {
      DoCloseUIView();
    }
  }

  protected override void DoAwake()
  {
    base.DoAwake();
    var fvtId = AppSettings.instance.appInfo.fullVersionAppId;
    // Ids that are empty or shorter than 9 characters destroy the controller before any listener
    // is added.
    if (string.IsNullOrEmpty(fvtId) || fvtId.Length < 9)
    {
      Destroy(gameObject);
      return;
    }
    Messenger.AddListener<FVTAction>("mg_fvtAction", OnAction);
    Messenger.AddListener<string, Dictionary<string, object>>("mg_pnsNotification", OnPushOpened);
    _afvUrl = AppSettings.instance.appInfo.GetFullVersionAppUrl();
    // ReSharper disable once RedundantBoolCompare
    // ReSharper disable once ConditionIsAlwaysTrueOrFalse
    if (__firstParce == true && SysUtilsProxy.AppIsInstalled(_afvUrl))
    {
      StartCoroutine(AsyncTrackApp(5));
    }
  }

  protected override void DoDestroy()
  {
    if (Messenger.eventTable.ContainsKey("mg_fvtAction"))
    {
      Messenger.RemoveListener<FVTAction>("mg_fvtAction", OnAction);
    }
    if (Messenger.eventTable.ContainsKey("mg_pnsNotification"))
    {
      Messenger.RemoveListener<string,Dictionary<string,object>>("mg_pnsNotification", OnPushOpened);
    }
    // Reset so the next instance tracks on its first awake again.
    __firstParce = true;
    base.DoDestroy();
  }

  private void OnApplicationPause(bool pauseStatus)
  {
    // Only resume events are handled: the app is re-checked, and the controller either tracks it
    // or closes an open overlay.
    if (pauseStatus)
    {
      return;
    }
    if (SysUtilsProxy.AppIsInstalled(_afvUrl))
    {
      StartCoroutine(AsyncTrackApp(0));
    }
    else
    {
      if (_uiView != null)
      {
        DoCloseUIView();
      }
    }
  }
}
