/*
 * Exercises the home, settings, volume and arrow corner buttons, the two Escape handlers and the
 * rate button against the simulated host. The constructor gives every test the same screen,
 * records each scene load into loaded and loads, clears the proxy's last request and creates the
 * input singleton. Button builds each control while it is inactive, so its fields are set before
 * it wakes, and then activates it. The tests then drive the controls with Tap, PressEscape and
 * timed Host.Run calls. They check placement, played clips, fades, scene loads and AppState
 * afterwards.
 */
using System.Linq;
using SuperNumbers.Containers;
using SuperNumbers.UI;
using UnityEngine;
using Xunit;

/// <summary>
/// The corner buttons, the back key and the rate button.
/// </summary>
public class ButtonsTests : HostTest
{
	/// <summary>
	/// Index of the last scene load the host reports. It stays -1 until a load happens, so
	/// asserting 1 proves a load occurred.
	/// </summary>
	int loaded = -1;
	/// <summary>
	/// Number of scene loads, used to show that a tap during the cool-down loads nothing.
	/// </summary>
	int loads;

	public ButtonsTests()
	{
		// Set for every test, so the corner and edge placements asserted below always see the same
		// screen.
		Host.SetScreen(1200, 800);
		Host.SceneLoaded = index => { loaded = index; loads++; };
		// Cleared so that a request left over from an earlier test cannot satisfy the rate tests'
		// null and equality checks.
		ReviewRequestProxy.LastRequest = null;
		// Reads InputMT.Instance before any button or key handler is built, and discards the
		// value.
		_ = InputMT.Instance;
	}

	/// <summary>
	/// Releases Escape and steps once, so each call reaches the handlers as one separate press.
	/// </summary>
	static void PressEscape()
	{
		Host.ReleaseKey(KeyCode.Escape);
		Host.Step();
	}

	/// <summary>A 2x2 quad with a collider and a press animation; the controller wakes after its fields are set.</summary>
	static T Button<T>(string name, System.Action<T> setUp = null) where T : Component
	{
		var go = new GameObject(name, typeof(MeshRenderer), typeof(BoxCollider));
		// While inactive, the controller added below does not wake until SetActive(true), which
		// comes after setUp has filled its fields.
		go.SetActive(false);
		go.transform.localScale = new Vector3(2, 2, 1);
		var animation = go.AddComponent<Animation>();
		// Off, so the Press clip starts only on a tap; the tests check isPlaying right after
		// tapping.
		animation.playAutomatically = false;
		animation.clip = new AnimationClip { name = "Press", length = 0.3f };
		var controller = go.AddComponent<T>();
		setUp?.Invoke(controller);
		go.SetActive(true);
		return controller;
	}

	/// <summary>
	/// A bare object used as a prefab. Instantiating it yields the "(Clone)" names that the tests
	/// search for.
	/// </summary>
	static GameObject Prefab(string name)
	{
		return new GameObject(name);
	}

	/// <summary>
	/// A tap plays Click, starts the press animation and creates a screen fader. The HUD is still
	/// on at 1.4 s. By 1.6 s scene 1 has loaded, the HUD is off, lockWidgets is cleared and
	/// SettingsView has been dropped, leaving only DummyView.
	/// </summary>
	[Fact]
	public void HomeButtonController_TapFadesHidesResetsAndLoadsSceneOne()
	{
		var hud = new GameObject("Hud");
		var home = Button<HomeButtonController>("HomeButton", h => h.switchableObjects = new[] { hud });
		// Camera, button and HUD are kept across the load so their state can be read afterward.
		Object.DontDestroyOnLoad(camera.gameObject);
		Object.DontDestroyOnLoad(home.gameObject);
		Object.DontDestroyOnLoad(hud);
		Assert.Equal(new Vector3(6, 3.5f, 0), home.transform.localPosition);
		AppState.instance.lockWidgets = true;
		AppState.instance.uiViewMode = MageAppUIViewMode.DummyView | MageAppUIViewMode.SettingsView;

		Tap(home.gameObject);
		Assert.Equal("Click", Host.PlayedClips.Single().name);
		Assert.True(home.GetComponent<Animation>().isPlaying);
		Assert.NotNull(Object.FindObjectOfType<MgScreenFaderController>());
		Host.Run(1.4f);
		Assert.True(hud.activeSelf);
		Host.Run(0.2f);
		Assert.Equal(1, loaded);
		Assert.False(hud.activeSelf);
		Assert.False(AppState.instance.lockWidgets);
		Assert.Equal(MageAppUIViewMode.DummyView, AppState.instance.uiViewMode);

		// A tap right after the load plays nothing and loads nothing, even after 2.5 s. The next
		// tap, after that wait, loads again.
		Tap(home.gameObject);
		Host.Run(2.5f);
		Assert.Single(Host.PlayedClips);
		Assert.Equal(1, loads);
		Tap(home.gameObject);
		Host.Run(1.6f);
		Assert.Equal(2, loads);
	}

	[Fact]
	public void CornerButtons_SettingsOpensMenuVolumeTogglesMusicArrowsSitAtEdges()
	{
		// The settings button clones container.settingsMenu, so the container must exist before
		// the tap.
		var container = new GameObject("Container").AddComponent<ContainerSingletone>();
		container.settingsMenu = Prefab("SettingsMenu");
		var settings = Button<SettingsButtonController>("SettingsButton", s => s.isLeftButton = true);
		Assert.Equal(new Vector3(-6, 3.5f, 0), settings.transform.localPosition);
		Tap(settings.gameObject);
		// Two taps leave two clones, so each tap opens another menu regardless of one already
		// being open.
		Tap(settings.gameObject);
		Assert.Equal(2, Object.FindObjectsOfType<Transform>().Count(t => t.name == "SettingsMenu(Clone)"));

		// An AudioSource starts at volume 1, so the 0.3 asserted after the button wakes was set by
		// the volume button. Muting sets 0, and the second tap restores 0.3 both here and in the
		// "Volume" pref.
		var music = new GameObject("BackgroundMusic").AddComponent<AudioSource>();
		var volume = Button<VolumeButtonController>("VolumeButton", v =>
		{
			// Children On (index 0) and Off (index 1) are the icons the toggle swaps. They must
			// exist before the button wakes.
			new GameObject("On").transform.SetParent(v.transform);
			new GameObject("Off").transform.SetParent(v.transform);
		});
		volume.transform.localPosition = new Vector3(0, -3, 0);
		Assert.Equal(0.3f, music.volume);
		Tap(volume.gameObject);
		Assert.Equal(0f, music.volume);
		Assert.Equal(0f, PlayerPrefs.GetFloat("Volume", -1));
		Assert.False(volume.transform.GetChild(0).gameObject.activeSelf);
		Assert.True(volume.transform.GetChild(1).gameObject.activeSelf);
		Tap(volume.gameObject);
		Assert.Equal(0.3f, music.volume);
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("Volume", -1));
		Assert.True(volume.transform.GetChild(0).gameObject.activeSelf);

		var right = Button<ArrowButtonsController>("Right", a => a.isRightButton = true);
		var left = Button<ArrowButtonsController>("Left");
		// Arrows are placed at the edges at z -5000. The right one sits at 7.5 - 1.375 = 6.125,
		// and the left one is its mirror at -6.125.
		Assert.Equal(new Vector3(7.5f - 1.375f, 0, -5000), right.transform.localPosition);
		Assert.Equal(new Vector3(-6.125f, 0, -5000), left.transform.localPosition);
		right.transform.localPosition = new Vector3(6, 0, 0);
		// Counted before the tap so the check holds whatever clips the earlier taps played.
		int clips = Host.PlayedClips.Count;
		Tap(right.gameObject);
		Assert.Equal(clips + 1, Host.PlayedClips.Count);
		Assert.True(right.GetComponent<Animation>().isPlaying);
	}

	[Fact]
	public void EscButtonHandle_OpensExitViewOnceOrGoesHome()
	{
		// ViewRoot is the camera's first child, and the exit view clone is placed under it.
		new GameObject("ViewRoot").transform.SetParent(camera.transform);
		new GameObject("Container").AddComponent<ContainerSingletone>().exitView = Prefab("ExitView");
		new GameObject("Back", typeof(EscButtonHandle));
		// One step lets the handler start before the first press.
		Host.Step();
		PressEscape();
		// The second press, while the exit view is open, adds no second clone, so Single below
		// passes.
		PressEscape();
		Transform exitView = camera.transform.GetChild(0).Cast<Transform>().Single();
		Assert.Equal("ExitView(Clone)", exitView.name);
		Assert.Equal(new Vector3(0, 0, 1000), exitView.localPosition);
		Assert.Equal(Vector3.one * 1.5f, exitView.localScale);

		// With the exit view gone and a home button present, Escape goes home instead. Scene 1 is
		// loaded within 1.6 s, as with a tap.
		Object.Destroy(exitView.gameObject);
		Button<HomeButtonController>("HomeButton", h => h.switchableObjects = new GameObject[0]);
		PressEscape();
		Host.Run(1.6f);
		Assert.Equal(1, loaded);
	}

	[Fact]
	public void UIViewRecognizer_SendsHomeEscOrOpensExitViewOnce()
	{
		new GameObject("ViewRoot").transform.SetParent(camera.transform);
		new GameObject("Container").AddComponent<ContainerSingletone>().exitView = Prefab("ExitView");
		new GameObject("Back", typeof(UIViewRecognizer));
		var buttonHome = new GameObject("ButtonHome");
		// Idle moves to Home on Home_Esc, so reaching Home proves Escape sent that event to
		// ButtonHome.
		var fsm = buttonHome.AddComponent<PlayMakerFSM>();
		fsm.AddState("Idle");
		fsm.AddState("Home");
		fsm.AddTransition("Idle", "Home_Esc", "Home");
		Host.Step();
		PressEscape();
		Assert.Equal("Home", fsm.ActiveStateName);

		// With ButtonHome inactive, Escape falls back to opening the exit view, and two presses
		// still give one clone.
		buttonHome.SetActive(false);
		PressEscape();
		PressEscape();
		Assert.Equal("ExitView(Clone)", camera.transform.GetChild(0).Cast<Transform>().Single().name);
	}

	/// <summary>
	/// On start, AppUiViewInit adds SettingsView to the mode. Escape acts through the CloseUIView
	/// child, which plays SingleClick, destroys the view within 0.05 s and leaves only DummyView.
	/// </summary>
	[Fact]
	public void UIViewRecognizer_ClosesOpenViewThroughItsCloseButton()
	{
		new GameObject("Back", typeof(UIViewRecognizer));
		var view = new GameObject("SettingsView");
		view.AddComponent<AppUiViewInit>().mode = MageAppUIViewMode.SettingsView;
		new GameObject("Close", typeof(CloseUIView)).transform.SetParent(view.transform);
		Host.Step();
		Assert.Equal(MageAppUIViewMode.DummyView | MageAppUIViewMode.SettingsView, AppState.instance.uiViewMode);

		PressEscape();
		Host.Run(0.05f);
		Assert.True(view == null);
		Assert.Equal(MageAppUIViewMode.DummyView, AppState.instance.uiViewMode);
		Assert.Equal("SingleClick", Host.PlayedClips.Single().name);
	}

	/// <summary>
	/// UIView is the view that is closed once a request is sent. gate fills
	/// widgetSettings.parentalGate, which decides whether the gate opens first.
	/// </summary>
	static RateButton RateView(bool gate)
	{
		var view = new GameObject("RateView");
		var rate = new GameObject("Rate", typeof(BoxCollider)).AddComponent<RateButton>();
		rate.transform.SetParent(view.transform);
		rate.UIView = view;
		rate.widgetSettings.parentalGate = gate;
		return rate;
	}

	/// <summary>The open gate's close child, or its choice child that is right or wrong.</summary>
	static GameObject GateChild(bool close, bool right = false)
	{
		// Choices are told apart by whether choice equals first + second. For example, first 3 and
		// second 4 make the button with choice 7 the right one.
		var gate = Object.FindObjectOfType<ParentalGateController>();
		return gate.GetComponentsInChildren<ParentalGateButton>()
			.First(b => b.isClose == close && (close || (b.choice == gate.first + gate.second) == right)).gameObject;
	}

	/// <summary>
	/// With TypeOfRateAppMenu 3, a wrong answer and a close each shut the gate with no request and
	/// keep the view. Only the right answer sends the request and closes the view. Analytics logs
	/// bad_answer, close and good_answer in that order.
	/// </summary>
	[Fact]
	public void RateButton_OpensReviewOnlyAfterParentalGate()
	{
		PlayerPrefs.SetInt("TypeOfRateAppMenu", 3);
		var rate = RateView(true);
		Tap(rate.gameObject);
		Tap(GateChild(false));
		// Destroy takes effect at the end of the frame, so a step is needed before the gate can
		// test as null.
		Host.Step();
		Assert.Null(Object.FindObjectOfType<ParentalGateController>());
		Tap(rate.gameObject);
		Tap(GateChild(true));
		Host.Step();
		Assert.Null(Object.FindObjectOfType<ParentalGateController>());
		Assert.Null(ReviewRequestProxy.LastRequest);
		Assert.False(rate.UIView == null);

		Tap(rate.gameObject);
		Tap(GateChild(false, true));
		Host.Step();
		Assert.Equal("review", ReviewRequestProxy.LastRequest);
		Assert.True(rate.UIView == null);
		Assert.Equal(new[] { "bad_answer", "close", "good_answer" },
			Host.AnalyticsEvents.Where(e => e.name == "mtk_rw_request_std").Select(e => (string)e.data["action"]));
	}

	/// <summary>
	/// Without the gate, a tap sends "open" at once, closes the view and never creates a gate.
	/// </summary>
	[Fact]
	public void RateButton_WithoutGateOpensStorePageDirectly()
	{
		var rate = RateView(false);
		Tap(rate.gameObject);
		Assert.Equal("open", ReviewRequestProxy.LastRequest);
		Assert.True(rate.UIView == null);
		Assert.Null(Object.FindObjectOfType<ParentalGateController>());
	}
}
