/*
 * Builds carousel and animation scenes in code, advances simulated frames and pointer input
 * through Host, and checks what PlayMaker actions and carousel components leave behind.
 * BuildCarousel creates the number container, the promo loader, the carousel, six spawn points and
 * the scrolled strip, with the cross-promotion PlayerPrefs set first. PlaceCarousel waits for the
 * pool and then runs SpawnpointInitialization. Drag turns world x positions into press, move and
 * release events. Most assertions read the spawn points back through Names.
 */
using System.Linq;
using Assets.Scripts.Lornetra;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using JalroVia.Carousel;
using Lornetra.CrossPromotion;
using MTK.Services.CrossPromotion;
using SuperNumbers.Containers;
using UnityEngine;
using Xunit;

/// <summary>
/// Animation actions and the main-menu carousel (pool, promo icons, spawn
/// points, scrolling, buttons, the chosen number).
/// </summary>
public class AnimationAndCarouselTests : HostTest
{
	/// <summary>
	/// Six empty spawn points; the tests check which character copies end up parented under each
	/// one, in point order.
	/// </summary>
	GameObject[] points;
	/// <summary>
	/// The scrolled object. Its world x is what the drag and position checks read, and itemWidth
	/// 100 means one item step is 100 units: a -140 drag settles at -100.
	/// </summary>
	GameObject strip;

	/// <summary>
	/// The clip is registered under its own name, so anim[clip] lookups in the tests find its
	/// state.
	/// </summary>
	static Animation AddAnimation(GameObject go, string clip, float length)
	{
		var anim = go.AddComponent<Animation>();
		anim.AddClip(new AnimationClip { name = clip, length = length }, clip);
		return anim;
	}

	/// <summary>Numbers 1..10 in the container, cross promo on with icons after 3 and 7, the pool loaded.</summary>
	void BuildCarousel(bool pool = true)
	{
		PlayerPrefs.SetInt("IsCrossEnabled", 1);
		PlayerPrefs.SetString("Cross_en", "3/7");
		var container = new GameObject("Container").AddComponent<ContainerSingletone>();
		for (int k = 1; k <= 10; k++)
		{
			var number = new GameObject("Number_" + k);
			// Each number is Number_k / k_PERS (collider) / Model (collider and FSM) plus k_NUM.
			// The pool test checks that the first child of a pooled copy has lost its collider and
			// FSM, and other tests hide k_NUM.
			var pers = new GameObject(k + "_PERS", typeof(BoxCollider));
			pers.transform.SetParent(number.transform);
			new GameObject("Model", typeof(BoxCollider), typeof(PlayMakerFSM)).transform.SetParent(pers.transform);
			new GameObject(k + "_NUM").transform.SetParent(pers.transform);
			container.characters.Add(number);
		}
		new GameObject("Promo", typeof(RunPromoLoader));
		var carousel = new GameObject("Carousel", typeof(CarouselLogic));
		// Without LoadCharactersAsync there is no pool, and the no-pool test sees copies named
		// k_PERS_CONTROL instead of pooled entries.
		if (pool)
			carousel.AddComponent<LoadCharactersAsync>();
		points = Enumerable.Range(0, 6).Select(i => new GameObject("Point" + i)).ToArray();
		strip = new GameObject("Strip", typeof(HScrollProxyWidget), typeof(MonstersScrollController));
		strip.GetComponent<HScrollProxyWidget>().settings.itemWidth = 100;
	}

	void PlaceCarousel(int neededNum = 3)
	{
		BuildCarousel();
		// 1.1 s of frames runs before the spawn action. The pool test shows only 4 entries at 0.35
		// s, so the spawn action must not run while the pool is still filling.
		Host.Run(1.1f);
		RunAction(new GameObject("Menu"), new SpawnpointInitialization { spawnPoints = points, neededNum = neededNum });
	}

	/// <summary>A press at world x from, a move to world x to over ten frames and a release; then the strip settles.</summary>
	void Drag(float from, float to)
	{
		// Presses are made in screen space from world points on the x axis. With from 0 and to
		// -140 the moves go to -14, -28 … -140, and the final Run(1f) lets the strip settle on an
		// item.
		Host.PointerDown(camera.WorldToScreenPoint(new Vector3(from, 0, 0)));
		Host.Step();
		for (int i = 1; i <= 10; i++)
		{
			Host.PointerMove(camera.WorldToScreenPoint(new Vector3(from + (to - from) * i / 10, 0, 0)));
			Host.Step();
		}
		Host.PointerUp();
		Host.Run(1f);
	}

	/// <summary>
	/// One string per spawn point: its children's names joined with "+", so an empty point gives ""
	/// and two children give "a+b".
	/// </summary>
	string[] Names() => points.Select(p => string.Join("+", p.transform.Cast<Transform>().Select(t => t.name))).ToArray();

	[Fact]
	public void AnimationIsPlaing_StoresPlayingOnceOrEveryFrame()
	{
		var go = new GameObject("Monster");
		go.AddComponent<Animation>().clip = new AnimationClip { name = "Jump", length = 0.5f };
		var once = new AnimationIsPlaing();
		var every = new AnimationIsPlaing { EveryFrame = true };
		go.AddComponent<PlayMakerFSM>().AddState("Run", once, every);
		// On the first frame the 0.5 s clip is playing, so both actions store true. After a second
		// the clip has ended: the EveryFrame action updates to false, while the once action keeps
		// its first value.
		Host.Step();
		Assert.True(once.isPlaying.Value);
		Assert.True(every.isPlaying.Value);

		Host.Run(1f);
		Assert.True(once.isPlaying.Value);
		Assert.False(every.isPlaying.Value);
	}

	[Fact]
	public void Caltavel_SetAnimTime_SamplesSecondsNormalizedAndReversed()
	{
		var go = new GameObject("Monster");
		Animation anim = AddAnimation(go, "Walk", 2f);
		float Sample(float time, bool normalized, bool reversed)
		{
			RunAction(go, new Caltavel_SetAnimTime { animName = "Walk", animTime = time, normallize = normalized, revertTime = reversed });
			Assert.False(anim.isPlaying);
			return anim["Walk"].time;
		}

		// Walk lasts 2 s: 0.5 s unnormalized stays 0.5; 0.25 normalized is 0.25 × 2 = 0.5;
		// reversing gives 2 − 0.5 = 1.5 in both cases. The animation is left stopped after each
		// sample.
		Assert.Equal(0.5f, Sample(0.5f, false, false), 4);
		Assert.Equal(0.5f, Sample(0.25f, true, false), 4);
		Assert.Equal(1.5f, Sample(0.25f, true, true), 4);
		Assert.Equal(1.5f, Sample(0.5f, false, true), 4);
	}

	[Fact]
	public void SpawnpointInitialization_FillsPoolAndPlacesCharactersWithPromoIcons()
	{
		BuildCarousel();
		Host.Run(0.35f);
		// The pool fills over several frames: 4 entries after 0.35 s, all 13 after 1.35 s.
		Assert.Equal(4, CarouselLogic.instance.charactersObjectPool.Count);
		Host.Run(1f);
		var pool = CarouselLogic.instance.charactersObjectPool;
		// Ten numbers come first, then one icon entry per promo icon, numbered in pool order.
		Assert.Equal(new[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "1_Icon_Pool", "2_Icon_Pool", "3_Icon_Pool" }, pool.Select(c => c.name));
		Assert.Null(pool[0].transform.GetChild(0).GetComponent<BoxCollider>());
		Assert.Null(pool[0].transform.GetChild(0).GetComponent<PlayMakerFSM>());
		// The pool container is parked at (5000, 5000, 5000).
		Assert.Equal(Vector3.one * 5000, CarouselLogic.instance.numberPoolObjContainer.transform.position);

		RunAction(new GameObject("Menu"), new SpawnpointInitialization { spawnPoints = points, neededNum = 3 });
		// neededNum 3 places "3" on points[2], with the pool icon after it as set by "3/7". The
		// object on the point is the pooled instance itself, activated.
		Assert.Equal(new[] { "1", "2", "3", "1_Icon_Pool", "4", "5" }, Names());
		Assert.Same(pool[2], points[2].transform.GetChild(0).gameObject);
		Assert.True(pool[2].activeSelf);
	}

	[Fact]
	public void MainMenuStrip_DragShiftsCharactersAndStopsOnTheMiddleItem()
	{
		PlaceCarousel(2);
		// With neededNum 2, "2" sits on points[2], and the left side wraps round to "10" before
		// "1".
		Assert.Equal(new[] { "10", "1", "2", "3", "1_Icon_Pool", "4" }, Names());
		// Hiding 3_NUM on the character that the drag brings to the centre is what makes
		// ButtonsAnimController enter "in" below.
		points[3].transform.GetChild(0).Find("3_NUM").gameObject.SetActive(false);
		var animObject = new GameObject("Scroll");
		Animation anim = AddAnimation(animObject, "Scroll", 2f);
		var fsm = RunAction(animObject, new ReinitSpawnpoints { animName = "Scroll", GOWithBobruyskScript = strip, spawnPoints = points, Length = 100 },
			"Lornetra/OnLangChange");
		var buttons = RunAction(new GameObject("Buttons"), new ButtonsAnimController
		{
			flags = new FsmGameObject[0], centerCharacterControl = points[2], Bobr = strip,
			inEvent = FsmEvent.GetFsmEvent("in"), outEvent = FsmEvent.GetFsmEvent("out"),
		}, "in", "out");

		// A -140 drag settles one item left, at -100. Every point shifts by one character, and the
		// Scroll clip time follows the strip: 100 of Length 100 maps to the full 2 s.
		Drag(0, -140);
		Assert.Equal(-100f, strip.transform.position.x);
		Assert.Equal(new[] { "1", "2", "3", "1_Icon_Pool", "4", "5" }, Names());
		Assert.Equal(2f, anim["Scroll"].time, 4);
		Assert.Equal("in", buttons.ActiveStateName);
		// The character that scrolls off the left edge goes back under the pool container,
		// inactive.
		GameObject ten = CarouselLogic.instance.charactersObjectPool[9];
		Assert.False(ten.activeSelf);
		Assert.Same(CarouselLogic.instance.numberPoolObjContainer.transform, ten.transform.parent);

		Drag(0, 140);
		// Dragging back +140 returns to 0 and restores both the original order and a clip time of
		// 0.
		Assert.Equal(0f, strip.transform.position.x);
		Assert.Equal(new[] { "10", "1", "2", "3", "1_Icon_Pool", "4" }, Names());
		Assert.Equal(0f, anim["Scroll"].time, 4);

		// After the promo count for English changes and the language event is sent, the
		// ReinitSpawnpoints FSM is in its OnLangChange state, and the SendLangChangedEvent
		// listener is gone from Messenger.eventTable.
		CrossManager.instance.SetNumberOfPromosForLanguage(MageAppUILang.en, 1);
		RunAction(new GameObject("Language"), new SendLangChangedEvent());
		Assert.Equal("Lornetra/OnLangChange", fsm.ActiveStateName);
		Assert.Equal(1, CrossManager.instance.CountIconsForCurrentLanguage());
		Assert.False(Messenger.eventTable.ContainsKey(SendLangChangedEvent.langChangedMsg));
	}

	[Fact]
	public void MainMenuStrip_PressOverIgnoredBoundsDoesNotScroll()
	{
		BuildCarousel();
		var screen = new GameObject("Screen", typeof(BoxCollider));
		screen.transform.position = new Vector3(3, 0, 0);
		// A collider placed at x = 3 as an ignored bound: the press starts over it, so the whole
		// drag leaves the strip at zero.
		strip.GetComponent<MonstersScrollController>().tkIgnoreBounds[2] = screen;
		Drag(3, -140);
		Assert.Equal(Vector3.zero, strip.transform.position);
	}

	[Fact]
	public void PromoInitialize_CrossOffGivesNumbersLateNumbersGoLastAndThreeIconsAtMost()
	{
		// With cross promotion off, the list holds only the ten numbers.
		Assert.Equal(10, PromoInitialize.GetCorrectPromoList(3).Count);
		PlayerPrefs.SetInt("IsCrossEnabled", 1);
		PlayerPrefs.SetString("Cross_en", "12/2/5");
		// "12" lies beyond the ten numbers, so its icon goes last; with "1/2/3/4" only three icons
		// appear, after 1, 2 and 3.
		Assert.Equal(new[] { "1", "2", "2_Icon", "3", "4", "5", "6", "7", "8", "9", "10", "1_Icon" }, PromoInitialize.GetCorrectPromoList(2));
		PlayerPrefs.SetString("Cross_en", "1/2/3/4");
		Assert.Equal(new[] { "1", "1_Icon", "2", "2_Icon", "3", "3_Icon", "4", "5", "6", "7", "8", "9", "10" }, PromoInitialize.GetCorrectPromoList(4));
	}

	[Fact]
	public void ReinitSpawnpoints_WithoutPoolWrapsFromLastCharacterAndDestroysCopies()
	{
		BuildCarousel(false);
		Host.Step();
		var init = new SpawnpointInitialization { spawnPoints = points, lastCharacter = "1" };
		RunAction(new GameObject("Menu"), init);
		// Without a pool, copies named k_PERS_CONTROL are spawned. lastCharacter "1" centres 1 on
		// points[2], and the action then clears lastCharacter to "".
		Assert.Equal(new[] { "9_PERS_CONTROL", "10_PERS_CONTROL", "1_PERS_CONTROL", "2_PERS_CONTROL", "3_PERS_CONTROL", "1_Icon" }, Names());
		Assert.Equal("", init.lastCharacter.Value);
		GameObject icon = points[5].transform.GetChild(0).gameObject, nine = points[0].transform.GetChild(0).gameObject;

		var scroll = new GameObject("Scroll");
		AddAnimation(scroll, "Scroll", 2f);
		RunAction(scroll, new ReinitSpawnpoints { animName = "Scroll", GOWithBobruyskScript = strip, spawnPoints = points, Length = 100 });
		// Moving the strip +100 shifts everything one item right: the icon copy on the last point
		// is destroyed and 8 appears on the left.
		strip.transform.position = new Vector3(100, 0, 0);
		Host.Step();
		Assert.True(icon == null);
		Assert.Equal(new[] { "8_PERS_CONTROL", "9_PERS_CONTROL", "10_PERS_CONTROL", "1_PERS_CONTROL", "2_PERS_CONTROL", "3_PERS_CONTROL" }, Names());

		strip.transform.position = Vector3.zero;
		// Two frames back at zero restore the layout, and the same "9" object is kept rather than
		// respawned.
		Host.Step();
		Host.Step();
		Assert.Equal(new[] { "9_PERS_CONTROL", "10_PERS_CONTROL", "1_PERS_CONTROL", "2_PERS_CONTROL", "3_PERS_CONTROL", "1_Icon" }, Names());
		Assert.Same(nine, points[0].transform.GetChild(0).gameObject);
	}

	[Fact]
	public void ButtonsAnimController_SendsInOutWhenStripStopsAndSwitchesFlags()
	{
		PlaceCarousel();
		var flags = new[] { new GameObject("FlagA", typeof(PlayMakerFSM)), new GameObject("FlagB", typeof(PlayMakerFSM)) };
		GameObject num = points[2].transform.GetChild(0).Find("3_NUM").gameObject;
		num.SetActive(false);
		// -37 is not a settled item position, so no event is sent and the flag FSMs stay disabled.
		strip.transform.position = new Vector3(-37, 0, 0);
		var fsm = new GameObject("Buttons").AddComponent<PlayMakerFSM>();
		fsm.AddState("Run", new ButtonsAnimController
		{
			flags = flags.Select(f => (FsmGameObject)f).ToArray(), centerCharacterControl = points[2], Bobr = strip,
			inEvent = FsmEvent.GetFsmEvent("in"), outEvent = FsmEvent.GetFsmEvent("out"),
		});
		fsm.AddState("In");
		fsm.AddState("Out");
		fsm.AddTransition("Run", "in", "In");
		fsm.AddTransition("Run", "out", "Out");
		fsm.AddTransition("In", "back", "Run");
		Host.Run(0.1f);
		Assert.Equal("Run", fsm.ActiveStateName);
		Assert.False(flags[0].GetComponent<PlayMakerFSM>().enabled);

		// At -100 the centred character has its 3_NUM hidden, so "in" is sent and all flag FSMs
		// are enabled.
		strip.transform.position = new Vector3(-100, 0, 0);
		Host.Run(0.1f);
		Assert.Equal("In", fsm.ActiveStateName);
		Assert.True(flags.All(f => f.GetComponent<PlayMakerFSM>().enabled));

		fsm.SendEvent("back");
		num.SetActive(true);
		// With 3_NUM visible again and the strip stopped on another multiple of 100, "out" is sent
		// and the second flag's FSM is disabled.
		strip.transform.position = new Vector3(-200, 0, 0);
		Host.Run(0.1f);
		Assert.Equal("Out", fsm.ActiveStateName);
		Assert.False(flags[1].GetComponent<PlayMakerFSM>().enabled);
	}

	[Fact]
	public void MainScreenGoToPlay_StoresNumberPaintedFlagAndChild()
	{
		PlaceCarousel();
		GameObject character = points[2].transform.GetChild(0).gameObject;
		character.transform.Find("3_NUM").gameObject.SetActive(false);
		var action = new MainScreenGoToPlay { BoxPers = points[2] };
		RunAction(new GameObject("Play"), action);
		// points[2] holds "3" after PlaceCarousel. The action stores 3 both in its variable and
		// under the "NeededNumber" pref, reports isPainted while 3_NUM is hidden, and returns the
		// character's first child.
		Assert.Equal(3, action.neededNumber.Value);
		Assert.Equal(3, PlayerPrefs.GetInt("NeededNumber"));
		Assert.True(action.isPainted.Value);
		Assert.Same(character.transform.GetChild(0).gameObject, action.neededChild.Value);
	}

	[Fact]
	public void GetJungAnimName_GivesJugglingAnimationAndPitchedSound()
	{
		var action = new GetJungAnimName { NeededInt = 6 };
		RunAction(new GameObject("Juggler"), action);
		// NeededInt 6 gives the "PERS_JUGGLING_1" animation with a "Medium"-prefixed sound;
		// NeededInt 3 gives a "Low"-prefixed sound.
		Assert.Equal("PERS_JUGGLING_1", action.animName.Value);
		Assert.Equal("MediumPERS_JUGGLING_10", action.soundName.Value);

		action = new GetJungAnimName { NeededInt = 3 };
		RunAction(new GameObject("Juggler"), action);
		Assert.Equal("LowPERS_JUGGLING_1", action.soundName.Value);
	}

	[Fact]
	public void MouseClickAct_PlaysClickAfterFirstSecondAndBouncesParent()
	{
		var parent = new GameObject("Button");
		Animation bounce = parent.AddComponent<Animation>();
		bounce.playAutomatically = false;
		bounce.clip = new AnimationClip { name = "Bounce", length = 0.3f };
		var child = new GameObject("Icon");
		child.transform.SetParent(parent.transform);

		// Within the first second the click plays no clip but starts the parent's bounce
		// animation; after 1 s, one "Click" clip is played.
		RunAction(child, new MouseClickAct { NeedToBounce = true });
		Assert.Empty(Host.PlayedClips);
		Assert.True(bounce.isPlaying);

		Host.Run(1f);
		RunAction(child, new MouseClickAct { NeedToBounce = true });
		Assert.Equal("Click", Host.PlayedClips.Single().name);
	}
}
