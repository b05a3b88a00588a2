/*
 * Drives the logo and loading screens and watches Host.SceneLoaded, which records the last loaded
 * scene index and the number of loads. A tap or a scenario end on the logo loads scene 1 once. The
 * loading screen loads the main scene after its animation. OnLevelLoad fades in a screen fader
 * that then removes itself.
 */
using Beldero.Utils;
using SuperABC.UI;
using UnityEngine;
using Xunit;

/// <summary>
/// The logo screen, the loading screen and the fade-in on level load.
/// </summary>
public class LogoScreenTests : HostTest
{
	/// <summary>
	/// -1 means nothing has loaded yet.
	/// </summary>
	int loaded = -1;
	int loads;

	public LogoScreenTests()
	{
		// Installed per test, since xUnit creates a new instance for each test.
		Host.SceneLoaded = index => { loaded = index; loads++; };
	}

	GameObject BuildLogo()
	{
		// The logo gets a SceneFader and a 4 by 4 collider so Tap can hit it.
		new GameObject("SceneFader", typeof(SceneFader));
		var logo = new GameObject("Logo", typeof(BoxCollider), typeof(LogoTap));
		logo.GetComponent<BoxCollider>().size = new Vector3(4, 4, 1);
		return logo;
	}

	[Fact]
	public void LogoTap_TapAfterFirstSecondLoadsNextSceneOnce()
	{
		GameObject logo = BuildLogo();
		Host.Step();
		// A tap in the first second is ignored: one second later nothing has loaded.
		Tap(logo);
		Host.Run(1f);
		Assert.Equal(-1, loaded);

		// Two taps after the first second produce exactly one load, of scene 1.
		Tap(logo);
		Tap(logo);
		Host.Run(1f);
		Assert.Equal(1, loaded);
		Assert.Equal(1, loads);
	}

	[Fact]
	public void LogoTap_ScenarioEndLoadsNextScene()
	{
		BuildLogo();
		Host.Run(1.1f);
		// The scenario end message loads the next scene without a tap.
		Messenger.Broadcast(ScenarioStages.Stage_End.EventName);
		Host.Run(1f);
		Assert.Equal(1, loaded);
	}

	[Fact]
	public void LoadScene_LoadsMainSceneWhenAnimationEnds()
	{
		var screen = new GameObject("Loading");
		// The 0.5 s clip has not ended at 0.4 s; after it ends, scene 2, the main index, loads.
		screen.AddComponent<Animation>().clip = new AnimationClip { name = "Intro", length = 0.5f };
		screen.AddComponent<LoadScene>();
		Host.Run(0.4f);
		Assert.Equal(-1, loaded);
		Host.Run(1f);
		Assert.Equal(AppSettings.instance.scene.mainIndex, loaded);
		Assert.Equal(2, loaded);
	}

	[Fact]
	public void OnLevelLoad_FadesIn()
	{
		new GameObject("Level").AddComponent<OnLevelLoad>().levelType = LevelType.Nothing;
		// The fader starts opaque, is partly faded at 0.65 s, and is destroyed after another
		// second.
		var fader = Object.FindObjectOfType<MgScreenFaderController>();
		Renderer renderer = fader.GetComponent<Renderer>();
		Assert.Equal(1f, renderer.material.color.a);
		Host.Run(0.65f);
		Assert.InRange(renderer.material.color.a, 0.3f, 0.7f);
		Host.Run(1f);
		Assert.True(fader == null);
	}
}
