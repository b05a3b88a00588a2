/*
 * Exercises gameplay actions and components against the test host. Each test builds the objects it
 * needs, runs a PlayMaker action or adds a component, and advances frames with Host.Step or
 * Host.Run. It then checks the FSM state, stored player prefs, played clips, shown ads or
 * transforms. Purchase and language state pass through PlayerPrefs, InAppProducts.instance,
 * ScenarioPlayer.global_vars and global FSM variables. So many tests first write a pref or unlock
 * a product and then observe which branch that selects.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Scripts;
using Helpers.RemoteSettingsWrapper;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using JalroVia.Other;
using JalroVia.UI;
using Lornetra.InApp;
using MageToolkit.Services.Ads;
using UnityEngine;
using Xunit;

/// <summary>
/// The purchase check, ads, number voices, languages, the falling-items
/// mini-game, remote settings and the purchase-screen voice.
/// </summary>
public class GameFlowTests : HostTest
{
	/// <summary>
	/// FsmEvent.GetFsmEvent returns the existing event for a known name, so repeated calls with one
	/// name give the same event instance rather than a new one.
	/// </summary>
	static FsmEvent Ev(string name) => FsmEvent.GetFsmEvent(name);

	/// <summary>
	/// Every ad the controller has shown, in order; tests compare its count before and after
	/// actions.
	/// </summary>
	static List<string> Ads => AdsController.instance.ShownAds;

	/// <summary>
	/// A collider-bearing object with IAPUILockButton, created before the purchase checks that run
	/// while content is locked.
	/// </summary>
	static GameObject LockObj()
	{
		var lockObj = new GameObject("LockObj", typeof(BoxCollider));
		lockObj.AddComponent<IAPUILockButton>();
		return lockObj;
	}

	/// <summary>
	/// Builds a platform whose child "3_PERS_CONTROL" holds the given number of children; in the
	/// main menu, IsLockedVersion gives different results for one and for two children.
	/// </summary>
	static GameObject Platform(int characterChildren)
	{
		var platform = new GameObject("Platform");
		var character = new GameObject("3_PERS_CONTROL");
		character.transform.SetParent(platform.transform);
		for (int i = 0; i < characterChildren; i++)
			new GameObject("Part" + i).transform.SetParent(character.transform);
		return platform;
	}

	[Fact]
	public void CheckFourLiteVerGame_LockedNumbersAskForPurchase()
	{
		// With no FreeContent pref the free count read back below is 4, so NeedNum 5 is past it
		// and the action fires trueEv, moving the FSM to "inApp".
		LockObj();
		Assert.Equal("inApp", RunAction(new GameObject("Level"), new CheckFourLiteVerGame { NeedNum = 5, trueEv = Ev("inApp") }, "inApp").ActiveStateName);

		// Nothing bought yet: storeValue is false and freeContent is 4.
		var flag = new GetFullLiteFlag();
		RunAction(new GameObject("Flag"), flag);
		Assert.False(flag.storeValue.Value);
		Assert.Equal(4, flag.freeContent.Value);

		// Outside the main menu the action chooses "create" even with a single-child platform.
		var locked = new IsLockedVersion { createInApp = Ev("create"), startGame = Ev("start"), centralPlatform = Platform(1) };
		Assert.Equal("create", RunAction(new GameObject("Menu"), locked, "create", "start").ActiveStateName);
		// The purchase request is not made in the same call: it is empty right after the action
		// and holds "buyall" only after one more frame.
		Assert.Empty(InAppProducts.instance.LastPurchaseRequest);
		Host.Step();
		Assert.Equal("buyall", InAppProducts.instance.LastPurchaseRequest);
	}

	[Fact]
	public void PurchaseCheck_FreeNumbersMainMenuAndUnlockBranches()
	{
		// Six free numbers: NeedNum 5 stays in "Run", meaning no event was sent, and NeedNum 6
		// with oneGameBool also stays.
		PlayerPrefs.SetInt("FreeContent", 6);
		Assert.Equal("Run", RunAction(new GameObject("Level"), new CheckFourLiteVerGame { NeedNum = 5, trueEv = Ev("inApp") }, "inApp").ActiveStateName);
		Assert.Equal("Run", RunAction(new GameObject("Level"), new CheckFourLiteVerGame { NeedNum = 6, oneGameBool = true, trueEv = Ev("inApp") }, "inApp").ActiveStateName);

		LockObj();
		// Main-menu variant, where the platform's child count decides: one child starts the game,
		// two open the purchase screen.
		IsLockedVersion Locked(int parts) => new IsLockedVersion { createInApp = Ev("create"), startGame = Ev("start"), isMainMenu = true, centralPlatform = Platform(parts) };
		Assert.Equal("start", RunAction(new GameObject("Menu"), Locked(1), "create", "start").ActiveStateName);
		Assert.Equal("create", RunAction(new GameObject("Menu"), Locked(2), "create", "start").ActiveStateName);

		// Unlocking "buyall" lifts every limit: NeedNum 9 runs, the flag reads true and a
		// two-child main menu starts the game.
		InAppProducts.instance.SetUnlockForTest("buyall", true);
		Assert.Equal("Run", RunAction(new GameObject("Level"), new CheckFourLiteVerGame { NeedNum = 9, trueEv = Ev("inApp") }, "inApp").ActiveStateName);
		var flag = new GetFullLiteFlag();
		RunAction(new GameObject("Flag"), flag);
		Assert.True(flag.storeValue.Value);
		Assert.Equal("start", RunAction(new GameObject("Menu"), Locked(2), "create", "start").ActiveStateName);
	}

	[Fact]
	public void ShowAds_ShowsAdWhenAllowedForLevel()
	{
		// With no stored ad params the bubble level shows no ad and the hide-and-seek level shows
		// one, the same split as the offline defaults checked in
		// RemoteSettingsController_OfflineStoresDefaults.
		RunAction(new GameObject("Bubble"), new ShowAds { levelType = LevelType.BubbleGame });
		Assert.Empty(Ads);
		RunAction(new GameObject("HideSeek"), new ShowAds { levelType = LevelType.HideAndSeekGame });
		Assert.Single(Ads);
		// TestAds.ShowAd adds to the same list, taking the count to two.
		new GameObject("Test").AddComponent<TestAds>().ShowAd();
		Assert.Equal(2, Ads.Count);
	}

	[Fact]
	public void ShowAds_StoredParamsAndPurchaseDecide()
	{
		// Stored params replace the defaults; hideseek is off in them.
		PlayerPrefs.SetString("ads.handleParams", "bubble:true,conveyer:true,hideseek:false");
		RunAction(new GameObject("Menu"), new ShowAds());
		RunAction(new GameObject("Conveyer"), new ShowAds { levelType = LevelType.ConveyerGame });
		RunAction(new GameObject("HideSeek"), new ShowAds { levelType = LevelType.HideAndSeekGame });
		// The three calls leave two ads shown.
		Assert.Equal(2, Ads.Count);
		// Once "buyall" is bought, a conveyer level that showed an ad before shows none, so the
		// count stays at two.
		InAppProducts.instance.SetUnlockForTest("buyall", true);
		RunAction(new GameObject("Conveyer"), new ShowAds { levelType = LevelType.ConveyerGame });
		Assert.Equal(2, Ads.Count);
	}

	[Fact]
	public void Monsters_AudioNumClick_PlaysNumberVoice()
	{
		// Without playFromIndex the number comes from the digit in the owner's name; with it,
		// numStartIndex is used, so the clips are NUMBER_7 then NUMBER_3.
		RunAction(new GameObject("N7_Number"), new Monsters_AudioNumClick());
		RunAction(new GameObject("Any"), new Monsters_AudioNumClick { playFromIndex = true, numStartIndex = 3 });
		Assert.Equal(new[] { "NUMBER_7", "NUMBER_3" }, Host.PlayedClips.Select(c => c.name));
	}

	[Fact]
	public void Monsters_AudioNumClick_UsesCurrentLanguage()
	{
		// With a Russian system language the played clip must be the very asset in the ru folder,
		// checked by reference with Assert.Same.
		Host.SetSystemLanguage(SystemLanguage.Russian);
		RunAction(new GameObject("R4_Number"), new Monsters_AudioNumClick());
		Assert.Same(Resources.Load("Sounds/_NumberSounds/ru/NUMBER_4"), Host.PlayedClips.Single());
	}

	[Fact]
	public void GetCurrentLanguage_LanguageThroughScenarioVariables()
	{
		// A Russian system language is stored as the code "ru".
		Host.SetSystemLanguage(SystemLanguage.Russian);
		var get = new GetCurrentLanguage();
		RunAction(new GameObject("Lang"), get);
		Assert.Equal("ru", get.storeLanguage.Value);

		// Adding the component copies the language into ScenarioPlayer.global_vars under
		// "[language]", where Caltavel_GetScenarString reads it back.
		var setter = new GameObject("Scenario").AddComponent<Monster_ScenarioSetLanguage>();
		var read = new Caltavel_GetScenarString { nameValue = "[language]" };
		RunAction(new GameObject("Read"), read);
		Assert.Equal("ru", ScenarioPlayer.global_vars["[language]"]);
		Assert.Equal("ru", read.storeString.Value);
		// The setter removes itself after running; Unity's overloaded == reports a destroyed
		// component as null, which a plain Assert.Null would not detect.
		Assert.True(setter == null);
	}

	[Fact]
	public void Caltavel_GetScenarString_KeepsValueForEmptyAndFollowsEveryFrame()
	{
		// An empty scenario value leaves storeString unchanged, so "old" survives the first frame.
		ScenarioPlayer.global_vars["[name]"] = "";
		var once = new Caltavel_GetScenarString { nameValue = "[name]", storeString = "old" };
		var every = new Caltavel_GetScenarString { nameValue = "[name]", everyFrame = true };
		// Both actions share one state; only the everyFrame one picks up the later change to
		// "Bob", while the other reads once and keeps "old".
		new GameObject("Read").AddComponent<PlayMakerFSM>().AddState("Run", once, every);
		Host.Step();
		Assert.Equal("old", once.storeString.Value);
		ScenarioPlayer.global_vars["[name]"] = "Bob";
		Host.Step();
		Assert.Equal("Bob", every.storeString.Value);
		Assert.Equal("old", once.storeString.Value);
	}

	/// <summary>
	/// Builds a "Title" with children EN, ru and de, adding the switcher while inactive so its
	/// fields are set before its Awake and OnEnable run.
	/// </summary>
	static GameObject LangObject(bool fromVariable, bool dontDestroy = false)
	{
		var go = new GameObject("Title");
		foreach (string lang in new[] { "EN", "ru", "de" })
			new GameObject(lang).transform.SetParent(go.transform);
		go.SetActive(false);
		var sw = go.AddComponent<RM_SwitchLangOnObject>();
		sw.isTakeFromAppLangVariable = fromVariable;
		sw.dontDestroy = dontDestroy;
		go.SetActive(true);
		// One frame lets the switcher act before the caller checks the children.
		Host.Step();
		return go;
	}

	/// <summary>
	/// Comma-joined names of the active children in hierarchy order, e.g. "EN,ru,de" when none were
	/// hidden.
	/// </summary>
	static string Active(GameObject go) => string.Join(",", go.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));

	[Fact]
	public void RM_SwitchLangOnObject_ShowsOnlyCurrentLanguageChild()
	{
		// With the app-language variable off, English is chosen here and, without dontDestroy, the
		// switcher removes itself.
		GameObject byApp = LangObject(false);
		Assert.Equal("EN", Active(byApp));
		Assert.Null(byApp.GetComponent<RM_SwitchLangOnObject>());

		// Taking the language from the FunnyFoods/AppLangForTextOnly global variable, "ru" leaves
		// only the ru child active.
		FsmVariables.GlobalVariables.GetFsmString("FunnyFoods/AppLangForTextOnly").Value = "ru";
		Assert.Equal("ru", Active(LangObject(true)));
	}

	[Fact]
	public void RM_SwitchLangOnObject_NoMatchKeepsStatesAndKeptOneRechecksOnEnable()
	{
		// No child matches "fr", so all three children keep their active state.
		FsmVariables.GlobalVariables.GetFsmString("FunnyFoods/AppLangForTextOnly").Value = "fr";
		Assert.Equal("EN,ru,de", Active(LangObject(true)));

		// With dontDestroy the component stays; after the ru child is turned on by hand, disabling
		// and enabling the object again hides it and leaves only EN.
		GameObject kept = LangObject(false, true);
		kept.transform.GetChild(1).gameObject.SetActive(true);
		kept.SetActive(false);
		kept.SetActive(true);
		Assert.Equal("EN", Active(kept));
	}

	/// <summary>
	/// Roots of the falling-items game, set by BuildFallingGame and read by the falling test.
	/// </summary>
	GameObject fall, tap;

	/// <summary>
	/// Sets up what MonstrGames uses: orthographic size 600, a Fall_ROOT above the view at y 650,
	/// Tap_ROOT and TheEnd_ROOT, and a source of five 100-unit rendered items far off at x 5000.
	/// </summary>
	void BuildFallingGame()
	{
		camera.orthographicSize = 600;
		fall = new GameObject("Fall_ROOT");
		fall.transform.position = new Vector3(0, 650, 0);
		tap = new GameObject("Tap_ROOT");
		new GameObject("TheEnd_ROOT");
		var source = new GameObject("Source");
		source.transform.position = new Vector3(5000, 0, 0);
		for (int i = 1; i <= 5; i++)
		{
			var item = new GameObject("Item" + i, typeof(MeshRenderer));
			item.transform.SetParent(source.transform, false);
			item.transform.localScale = new Vector3(100, 100, 1);
		}
		var game = new GameObject("Game").AddComponent<MonstrGames>();
		game.RootSource = source;
		game.Pers = new GameObject("Pers", typeof(Animation));
		game.PersHEAD = new GameObject("Head", typeof(Animation));
	}

	[Fact]
	public void MonstrGames_ItemsFallAreCulledAndTappedOneFollowsPointer()
	{
		// After the first frame the first falling child is Item4.
		BuildFallingGame();
		Host.Step();
		Transform first = fall.transform.GetChild(0);
		Assert.Equal("Item4", first.name);
		float y = first.position.y;
		// In 0.5 s the item drops between 150 and 360 units; after 4.5 s more it has been
		// destroyed, while one to five items are still falling.
		Host.Run(0.5f);
		Assert.InRange(first.position.y, y - 360.1f, y - 149.9f);
		Host.Run(4.5f);
		// Compared with == so Unity's destroyed-object check applies.
		Assert.True(first == null);
		Assert.InRange(fall.transform.childCount, 1, 5);

		// Waits for an item inside y ±400, within the 600-size view, so a tap at its screen point
		// can hit it.
		Transform item;
		while ((item = fall.transform.Cast<Transform>().FirstOrDefault(t => t.position.y < 400 && t.position.y > -400)) == null)
			Host.Step();
		float z = item.position.z;
		Host.PointerDown(camera.WorldToScreenPoint(item.position));
		Host.Step();
		// A tapped item moves from Fall_ROOT to Tap_ROOT.
		Assert.Same(tap.transform, item.parent);
		Vector3 pointer = new Vector3(300, 200, 0);
		Host.PointerMove(pointer);
		Host.Run(0.5f);
		// After 0.5 s the held item sits under the pointer in x and y, and its z is 40 less than
		// while it fell.
		item = tap.transform.GetChild(0);
		Vector3 world = camera.ScreenToWorldPoint(pointer);
		Assert.Equal(world.x, item.position.x, 3);
		Assert.Equal(world.y, item.position.y, 3);
		Assert.Equal(z - 40, item.position.z, 3);
	}

	[Fact]
	public void RemoteSettingsController_OfflineStoresDefaults()
	{
		// Offline, the controller writes its defaults as soon as it is added, with no frame step:
		// cross promotion on, the ads split, and FreeContent 4, also saved to the free content
		// file for de.
		Host.SetInternet(false);
		new GameObject("Remote").AddComponent<RemoteSettingsController>();
		Assert.Equal(1, PlayerPrefs.GetInt("IsCrossEnabled"));
		Assert.Equal(1, PlayerPrefs.GetInt("ChanceToView"));
		Assert.Equal("10/2/4/6/8", PlayerPrefs.GetString("Cross_ja"));
		Assert.Equal("bubble:false,conveyer:false,hideseek:true", PlayerPrefs.GetString("ads.handleParams"));
		Assert.Equal(4, PlayerPrefs.GetInt("FreeContent"));
		Assert.Equal(4, ContainerForFreeContent.LoadFromFile().de);
	}

	[Fact]
	public void RemoteSettingsController_OnlineStoresRemoteValuesAfterFrameTwoAndMergesFreeContent()
	{
		// The saved file starts at ru 7, en 2, de 5.
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "freeContent.json"), "{\"ru\":7,\"en\":2,\"de\":5}");
		new GameObject("Remote").AddComponent<RemoteSettingsController>();
		var values = new Dictionary<string, object>
		{
			{ "freeContent", 5 }, { "crossPromo", "en_3/7" }, { "isCrossPromoEnabled", false }, { "ads_handleShowParam", "bubble:true,conveyer:true,hideseek:true" },
		};
		// Remote values delivered after only the first frame are not stored: FreeContent is still
		// missing.
		Host.Step();
		Host.UpdateRemoteSettings(values);
		Assert.False(PlayerPrefs.HasKey("FreeContent"));

		// After the second frame the same values are stored: "en_3/7" becomes key Cross_en with
		// "3/7", false becomes 0, and rate-this-app is on.
		Host.Step();
		Host.UpdateRemoteSettings(values);
		Assert.Equal("3/7", PlayerPrefs.GetString("Cross_en"));
		Assert.Equal(0, PlayerPrefs.GetInt("IsCrossEnabled"));
		Assert.Equal("bubble:true,conveyer:true,hideseek:true", PlayerPrefs.GetString("ads.handleParams"));
		Assert.Equal(1, PlayerPrefs.GetInt("IsRateThisAppEnabled"));
		ContainerForFreeContent file = ContainerForFreeContent.LoadFromFile();
		// Merging with the remote value 5 leaves ru at 7, raises en from 2 to 5, keeps de 5 and
		// adds pt 5; the FreeContent pref becomes 7.
		Assert.Equal(new[] { 7, 5, 5, 5 }, new[] { file.ru, file.en, file.de, file.pt });
		Assert.Equal(7, PlayerPrefs.GetInt("FreeContent"));
	}

	[Fact]
	public void IAP_PlaySound_PlaysVoiceAfterDelayAndStopsOnDestroy()
	{
		// With params "true,1" nothing plays by 0.9 s, and the clip named "en" plays by 1.05 s.
		PlayerPrefs.SetString("iapAudioParams", "true,1");
		var voice = new GameObject("IAP").AddComponent<IAP_PlaySound>();
		Host.Run(0.9f);
		Assert.Empty(Host.PlayedClips);
		Host.Run(0.15f);
		Assert.Equal("en", Host.PlayedClips.Single().name);
		// The clip plays through an AudioSource on an object named "_auto_Audio"; destroying the
		// component stops it within a frame.
		AudioSource source = GameObject.Find("_auto_Audio").GetComponent<AudioSource>();
		Assert.True(source.isPlaying);
		Object.Destroy(voice);
		Host.Step();
		Assert.False(source.isPlaying);
	}

	[Fact]
	public void IAP_PlaySound_OffFlagPlaysNothing()
	{
		// With "false,0" no clip plays even after a full second.
		PlayerPrefs.SetString("iapAudioParams", "false,0");
		new GameObject("IAP").AddComponent<IAP_PlaySound>();
		Host.Run(1f);
		Assert.Empty(Host.PlayedClips);
	}
}
