/*
 * Drives the exit form, the view-mode components, the touch effect and the full-version switch
 * overlay through the test host. The host steps frames, feeds pointer events and records scene
 * loads, quit requests, analytics events and played sounds. The constructor resets the fake
 * installed and opened app values and records each scene load index in loaded. Dispose removes any
 * FVTSwitchAppController left behind so its overlay does not carry into the next test. ExitForm
 * and ShowSwitchOverlay build the scenes the tests tap on.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The exit form, the view helpers and the full-version overlay.
/// </summary>
public class ViewsTests : HostTest
{
	/// <summary>
	/// -1 means no scene has been loaded yet; the restart tests expect 0.
	/// </summary>
	int loaded = -1;

	public ViewsTests()
	{
		Host.SceneLoaded = index => loaded = index;
		SysUtilsProxy.InstalledAppForTest = null;
		SysUtilsProxy.LastOpenedApp = null;
		// InputMT.Instance is read only for its side effect, before any test taps.
		_ = InputMT.Instance;
	}

	public override void Dispose()
	{
		var fvt = Object.FindObjectOfType<FVTSwitchAppController>();
		if (fvt != null) Object.DestroyImmediate(fvt.gameObject);
		base.Dispose();
	}

	/// <summary>
	/// Builds an exit form with two answer children, each with a BoxCollider and pointing back at
	/// the form. Close sits at x=-2 and exit at x=2, so a tap on each hits a different collider.
	/// </summary>
	static (ExitFormControllerUni form, GameObject close, GameObject exit) ExitForm()
	{
		var form = new GameObject("ExitView").AddComponent<ExitFormControllerUni>();
		GameObject Answer(float x, ExitFormSelectAnswer.ExitFormAnswerType type)
		{
			var go = new GameObject(type.ToString(), typeof(BoxCollider));
			go.transform.SetParent(form.transform);
			go.transform.localPosition = new Vector3(x, 0, 0);
			var answer = go.AddComponent<ExitFormSelectAnswer>();
			answer.ExitFormController = form.gameObject;
			answer.Answer = type;
			return go;
		}
		return (form, Answer(-2, ExitFormSelectAnswer.ExitFormAnswerType.CloseForm), Answer(2, ExitFormSelectAnswer.ExitFormAnswerType.ExitGame));
	}

	[Fact]
	public void ExitFormControllerUni_CloseDestroysFormAndRestoresViewModeAndGestures()
	{
		int taps = 0;
		var recognizer = new TKTapRecognizer(1f, 10f);
		recognizer.gestureRecognizedEvent += r => taps++;
		TouchKit.addGestureRecognizer(recognizer);
		var (form, close, exit) = ExitForm();
		// Opening the form alone logs exactly one analytics event, with the open action, before
		// any tap.
		Assert.Equal(("mtk_as_butExit_std", "open"), Host.AnalyticsEvents.Select(e => (e.name, (string)e.data["action"])).Single());
		Host.Step();
		Tap(close);
		Assert.True(form == null);
		// The tap on the close button must not reach the tap recognizer registered with TouchKit.
		// The later tap on empty space at the origin counts once, showing gestures work again
		// after the form closes.
		Assert.Equal(0, taps);
		Assert.Equal(MageAppUIViewMode.DummyView, AppState.instance.uiViewMode);
		Assert.Equal(new[] { "mtk_as_butExit_std" }, AnalyticsService.instance.TrackedEvents);
		Assert.False(Host.QuitRequested);
		Tap(Vector3.zero);
		Assert.Equal(1, taps);
	}

	[Fact]
	public void ExitFormSelectAnswer_ExitQuitsAndOnlyFirstAnswerCounts()
	{
		var (form, close, exit) = ExitForm();
		Host.Step();
		Tap(exit);
		Tap(close);
		Assert.True(Host.QuitRequested);
		// Once exit is tapped, the following close tap is ignored: the form stays alive, only one
		// event is tracked and only one click sound plays.
		Assert.False(form == null);
		Assert.Single(AnalyticsService.instance.TrackedEvents);
		Assert.Equal(new[] { "SingleClick" }, Host.PlayedClips.Select(c => c.name));
	}

	[Fact]
	public void AppUiViewInit_SetsViewModeFlagWhileAlive()
	{
		var info = new GameObject("Info").AddComponent<AppUiViewInit>();
		info.mode = MageAppUIViewMode.InfoView;
		var help = new GameObject("Help").AddComponent<AppUiViewInit>();
		help.mode = MageAppUIViewMode.HelpView;
		Host.Step();
		// Each live AppUiViewInit adds its mode flag to uiViewMode on top of DummyView. Destroying
		// one clears only its own flag once the next frame has run.
		Assert.Equal(MageAppUIViewMode.DummyView | MageAppUIViewMode.InfoView | MageAppUIViewMode.HelpView, AppState.instance.uiViewMode);
		Object.Destroy(info.gameObject);
		Host.Step();
		Assert.Equal(MageAppUIViewMode.DummyView | MageAppUIViewMode.HelpView, AppState.instance.uiViewMode);
	}

	[Fact]
	public void SetRTAPosition_ReparentsUnderInterfaceMainObj()
	{
		var main = new GameObject("InterfaceMainObj");
		main.transform.position = new Vector3(3, 0, 0);
		var go = new GameObject("Panel");
		go.transform.position = new Vector3(1, 2, 0);
		// Adding the component moves the panel under the object named InterfaceMainObj at once.
		// The panel keeps its world position (1,2,0) even though the parent sits at (3,0,0).
		go.AddComponent<SetRTAPosition>();
		Assert.Same(main.transform, go.transform.parent);
		Assert.Equal(new Vector3(1, 2, 0), go.transform.position);
	}

	[Fact]
	public void TouchEffect_FollowsFingerAndGoesHalfSecondAfterRelease()
	{
		var effect = new GameObject("Sparkle");
		effect.SetActive(false);
		var overlay = new GameObject("TouchCamera", typeof(Camera));
		overlay.transform.position = new Vector3(100, 0, 0);
		overlay.AddComponent<TouchEffect>().effectTouch = effect;
		camera.orthographicSize = 4;

		// A pointer three quarters across at mid-height lands 2⅔ to the right of the overlay
		// camera at x=100. The top-centre point lands at y=4, the orthographic size the overlay
		// copies from the main camera. Both sit at z=5.
		Host.PointerDown(new Vector3(Screen.width * 0.75f, Screen.height / 2f, 0));
		Host.Step();
		Transform touch = overlay.transform.Cast<Transform>().Single();
		Assert.True(touch.gameObject.activeSelf);
		Assert.Equal(new Vector3(102 + 2f / 3f, 0, 5), touch.position);
		Assert.Equal(4, overlay.GetComponent<Camera>().orthographicSize);
		// While the effect runs, the main camera's culling mask keeps every layer except layer 1.
		Assert.Equal(~(1 << 1), camera.cullingMask);
		Host.PointerMove(new Vector3(Screen.width / 2f, Screen.height, 0));
		Host.Step();
		Assert.Equal(new Vector3(100, 4, 5), touch.position);

		Host.PointerUp();
		// The touch object survives 0.45 s after release and is gone by 0.55 s, bracketing a
		// half-second removal delay.
		Host.Run(0.45f);
		Assert.False(touch == null);
		Host.Run(0.1f);
		Assert.True(touch == null);
	}

	/// <summary>
	/// Marks the full version as installed, then runs 0.15 s so the controller can show its
	/// overlay. By then the object named Level is destroyed while _auto_Service survives.
	/// </summary>
	FVTSwitchAppButton ShowSwitchOverlay()
	{
		SysUtilsProxy.InstalledAppForTest = AppSettings.instance.appInfo.GetFullVersionAppUrl();
		var level = new GameObject("Level");
		var service = new GameObject("_auto_Service");
		var controller = FVTSwitchAppController.instance;
		Host.Run(0.15f);
		Assert.True(level == null);
		Assert.False(service == null);
		return Object.FindObjectOfType<FVTSwitchAppButton>();
	}

	[Fact]
	public void FVTSwitchAppController_OverlayTapOpensFullVersion()
	{
		var button = ShowSwitchOverlay();
		Assert.Equal("SwitchAppUIView(Clone)", button.name);
		Tap(new Vector3(Screen.width / 2f, Screen.height / 2f, 0));
		Assert.Equal("com.example.kids.numbers", SysUtilsProxy.LastOpenedApp);
		Assert.False(button == null);
	}

	[Fact]
	public void FVTSwitchAppButton_TapElsewhereClosesAndRestartsFromSceneZero()
	{
		// A 768x1024 portrait screen makes the controller pick the _P overlay variant.
		Host.SetScreen(768, 1024);
		var button = ShowSwitchOverlay();
		Assert.Equal("SwitchAppUIView_P(Clone)", button.name);
		var level = new GameObject("Level");
		var service = new GameObject("_autoGlobal_Service");
		// Both objects are kept across loads, yet after the restart Level is still destroyed while
		// _autoGlobal_Service remains.
		Object.DontDestroyOnLoad(level);
		Object.DontDestroyOnLoad(service);
		AppState.instance.lockWidgets = true;
		Tap(new Vector3(10, 10, 0));
		Host.Run(0.1f);
		Assert.Equal(0, loaded);
		Assert.True(button == null);
		Assert.True(level == null);
		Assert.False(service == null);
		Assert.False(AppState.instance.lockWidgets);
		Assert.Null(SysUtilsProxy.LastOpenedApp);
	}

	[Fact]
	public void FVTSwitchAppController_ResumeWithoutFullVersionClosesAndRestartsFromSceneZero()
	{
		var button = ShowSwitchOverlay();
		SysUtilsProxy.InstalledAppForTest = null;
		// Pausing alone keeps the overlay open. Only resuming with no full version installed
		// closes it and loads scene 0.
		Host.Pause(true);
		Host.Run(0.1f);
		Assert.False(button == null);
		Host.Pause(false);
		Host.Run(0.1f);
		Assert.Equal(0, loaded);
		Assert.True(button == null);
	}

	[Fact]
	public void FVTSwitchAppController_ShortAppIdRemovesController()
	{
		FieldInfo cached = typeof(AppSettings).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static);
		// Overwrites the paid prefix and short id in the shared settings, so the controller sees a
		// short app id. It then destroys itself after a frame and leaves no mg_fvtAction entry.
		// The finally block clears the cached settings so later tests reload the asset.
		JsonUtility.FromJsonOverwrite("{\"_prefixBundleId\":{\"paid\":\"a.b\"},\"_shortBundleIds\":{\"paid\":\"c\"}}", AppSettings.instance.appInfo);
		try
		{
			var controller = FVTSwitchAppController.instance;
			Host.Step();
			Assert.True(controller == null);
			Assert.False(Messenger.eventTable.ContainsKey("mg_fvtAction"));
		}
		finally
		{
			cached.SetValue(null, null);
		}
	}
}
