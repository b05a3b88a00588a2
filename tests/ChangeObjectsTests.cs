/*
 * Tests the PlayMaker actions and components that recolour, highlight, fade, spawn and move
 * objects in the mini-games. Helpers build plain or red-painted objects, using the Make shared
 * with FindAndSortTests, and read a renderer's material. Colours and vectors are compared within
 * 0.01, so float rounding does not fail a test. Most tests run one action on an owner through
 * RunAction, then advance time with Host.Step or Host.Run to follow coroutines and fades.
 * HideAndSeek builds the container, predefined shadows and character library that
 * AdaptiveInitializator looks up, then runs it.
 */
using System.Linq;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using MiniGames.ConveyerGame;
using MiniGames.HideAndSeek;
using SuperNumbers.Containers;
using SuperNumbers.MiniGames.ConveyerGame;
using UnityEngine;
using Xunit;

/// <summary>
/// Highlights and colours, fades, and the objects the mini-games spawn and move.
/// </summary>
public class ChangeObjectsTests : HostTest
{
	/// <summary>
	/// Start colour of every Painted object, so a colour left unchanged can be told from one that
	/// was changed.
	/// </summary>
	static readonly Color Red = new Color(1, 0, 0, 1);

	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) =>
		FindAndSortTests.Make(name, parent, x, y, z);

	static GameObject Painted(string name, GameObject parent = null)
	{
		var go = Make(name, parent);
		go.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Sprites/Default")) { color = Red };
		return go;
	}

	/// <summary>
	/// Renderer.material is the renderer's own instance, the same one the code under test
	/// recolours.
	/// </summary>
	static Material Mat(GameObject go) => go.GetComponent<Renderer>().material;

	/// <summary>
	/// The channel differences are summed, so the test fails if even one channel is off by 0.01.
	/// </summary>
	static void Near(Color expected, Color actual) =>
		Assert.True(Mathf.Abs(expected.r - actual.r) + Mathf.Abs(expected.g - actual.g) + Mathf.Abs(expected.b - actual.b) + Mathf.Abs(expected.a - actual.a) < 0.01f, $"{expected} != {actual}");

	static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, $"{expected} != {actual}");

	/// <summary>
	/// Repeat runs the action once and again on "again". Finding a single HighlightingDetail after
	/// two runs shows that an owner already highlighted gets no second one.
	/// </summary>
	[Fact]
	public void AddShadowBlink_AddsOneHighlightHoweverOftenItRuns()
	{
		var shadow = Painted("Shadow");
		var fsm = FindAndSortTests.Repeat(shadow, new AddShadowBlink());
		fsm.SendEvent("again");
		Host.Step();
		Assert.Single(shadow.GetComponents<HighlightingDetail>());
	}

	/// <summary>
	/// Waking swaps the shader for Custom/OutlineShader2, then the colour pulses. The three samples
	/// span the cycle, and the first and last match.
	/// </summary>
	[Fact]
	public void HighlightingDetail_SwitchesToOutlineAndPulses()
	{
		var shadow = Painted("Shadow");
		shadow.AddComponent<HighlightingDetail>();
		Host.Step();
		Assert.Equal("Custom/OutlineShader2", Mat(shadow).shader.name);
		Host.Run(1f - 1f / 60);
		Near(new Color(0, 0.3f, 0, 0.6f), Mat(shadow).color);
		Host.Run(1f);
		Near(new Color(0.2627451f, 0.84705883f, 0.2627451f, 0.56f), Mat(shadow).color);
		Host.Run(3.5f);
		Near(new Color(0, 0.3f, 0, 0.6f), Mat(shadow).color);
	}

	[Fact]
	public void RemoveHighlight_RemovesHighlightingDetail()
	{
		var shadow = Painted("Shadow");
		shadow.AddComponent<HighlightingDetail>();
		RunAction(shadow, new RemoveHighlight());
		Assert.Null(shadow.GetComponent<HighlightingDetail>());
	}

	[Fact]
	public void FixShadowColor_SetsShadowColour()
	{
		var shadow = Painted("Shadow");
		RunAction(shadow, new FixShadowColor());
		Near(new Color(0, 0.41960785f, 0.7137255f, 0.40392157f), Mat(shadow).color);
	}

	/// <summary>
	/// Num 2 picks a level colour. The out-of-range index 11 leaves the red in place.
	/// </summary>
	[Fact]
	public void ColorForLevel_SetsLevelColourAndKeepsItForBadIndex()
	{
		var level = Painted("Level");
		var bad = Painted("Bad");
		RunAction(level, new ColorForLevel { Num = 2 });
		RunAction(bad, new ColorForLevel { Num = 11 });
		Near(new Color(251 / 255f, 75 / 255f, 7 / 255f, 222 / 255f), Mat(level).color);
		Near(Red, Mat(bad).color);
	}

	/// <summary>
	/// alpha is clamped to 0..1 and written back to the variable, so 1.7 becomes 1 and -0.5 becomes
	/// 0. The empty FsmGameObject entry is skipped. everyFrame makes the changed value apply on the
	/// next step.
	/// </summary>
	[Fact]
	public void Caltavel_SetAlphaVar_ClampsAlphaAndWritesItBack()
	{
		var a = Painted("A");
		var b = Painted("B");
		var action = new Caltavel_SetAlphaVar { objs = new FsmGameObject[] { a, new FsmGameObject(), b }, alpha = 1.7f, everyFrame = true };
		RunAction(Make("Owner"), action);
		Assert.Equal(1f, action.alpha.Value);
		Assert.Equal(1f, Mat(b).color.a);
		action.alpha.Value = -0.5f;
		Host.Step();
		Assert.Equal(0f, action.alpha.Value);
		Near(new Color(1, 0, 0, 0), Mat(a).color);
	}

	/// <summary>
	/// With delay 0.5, alpha is still 1 at 0.4 s and about half at 1.0 s. The object is destroyed
	/// by 1.55 s.
	/// </summary>
	[Fact]
	public void Appear_Disappear_FadesOutThenDestroysObject()
	{
		var go = Painted("Fade");
		var fade = go.AddComponent<Appear_Disappear>();
		fade.delay = 0.5f;
		Host.Run(0.4f);
		Assert.Equal(1f, Mat(go).color.a);
		Host.Run(0.6f);
		Assert.InRange(Mat(go).color.a, 0.45f, 0.55f);
		Host.Run(0.55f);
		Assert.True(go == null);
	}

	/// <summary>
	/// appear starts near zero alpha. After about a second the component removes itself and leaves
	/// the object fully white.
	/// </summary>
	[Fact]
	public void Appear_Disappear_FadeInEndsByRemovingItself()
	{
		var go = Painted("Fade");
		var fade = go.AddComponent<Appear_Disappear>();
		fade.appear = true;
		Host.Step();
		Assert.True(Mat(go).color.a < 0.05f);
		Host.Run(1.05f);
		Assert.True(fade == null && go != null);
		Assert.Equal(Color.white, Mat(go).color);
	}

	/// <summary>
	/// Size 5 and aspect 0.5 give a view 2 * 5 = 10 tall and 10 * 0.5 = 5 wide, which the fade
	/// quad's mesh must match. someShit 0 builds a fade-in quad, 2 a fade-out quad, and 1 loads
	/// scene 1.
	/// </summary>
	[Fact]
	public void FadingAndLoadLevelAction_BuildsFadeQuadOrLoadsLevelOne()
	{
		camera.orthographicSize = 5;
		camera.aspect = 0.5f;
		var fadeIn = new FadingAndLoadLevelAction { someShit = 0, fadingTime = 1 };
		var fadeOut = new FadingAndLoadLevelAction { someShit = 2, fadingTime = 1 };
		RunAction(Make("In"), fadeIn);
		RunAction(Make("Out"), fadeOut);
		GameObject quad = fadeIn.storeFad.Value;
		Assert.True(quad.GetComponent<Appear_Disappear>().appear);
		Assert.False(fadeOut.storeFad.Value.GetComponent<Appear_Disappear>().appear);
		Assert.Equal("WhiteFade", Mat(quad).mainTexture.name);
		Near(new Vector3(5, 10, 0), quad.GetComponent<MeshFilter>().mesh.bounds.size);
		Near(new Vector3(0, 0, -9), quad.transform.position);
		Host.Run(1.1f);
		// After 1.1 s the fade-out quad is gone, and the fade-in quad has dropped only its
		// Appear_Disappear.
		Assert.True(fadeOut.storeFad.Value == null && quad.GetComponent<Appear_Disappear>() == null);

		RunAction(Make("Load"), new FadingAndLoadLevelAction { someShit = 1 });
		Assert.Equal(1, Host.LoadedScene);
	}

	/// <summary>A character as the scene holds it: the renderer three levels down.</summary>
	static GameObject Character(string name)
	{
		var root = Make(name);
		// The 4 by 6 scale is what the silhouette texture's width and height are checked against
		// in InstantShadow.
		Painted("Body", Make("Pose", Make("Rig", root))).transform.localScale = new Vector3(4, 6, 1);
		return root;
	}

	/// <summary>
	/// Shadows for numbers 1 to 3 appear one every 0.3 s under spawn points 1 to 3, and point 4
	/// stays empty. A rendered Body_RendererImage template is parked at (3000, 3000, 3000) and
	/// destroyed after the last spawn.
	/// </summary>
	[Fact]
	public void InstantShadow_SpawnsOneShadowPerNumberAtSpawnPoints()
	{
		var points = Make("Spawnpoints");
		for (int i = 1; i <= 4; i++) Make(i.ToString(), points, i * 100);
		RunAction(Make("Game"), new InstantShadow { neededGo = Character("Pers"), currentPlayableNumber = 3, foodSpawnpoints = points.transform });
		// Counts the spawn points that have received a shadow so far.
		int Spawned() => Enumerable.Range(0, 4).Count(i => points.transform.GetChild(i).childCount > 0);
		var template = GameObject.Find("Body_RendererImage");
		Assert.Equal(new Vector3(3000, 3000, 3000), template.transform.position);
		Assert.Equal(1, Spawned());
		var first = points.transform.GetChild(0).GetChild(0);
		Assert.Equal("1thShadow", first.name);
		Material silhouette = Mat(first.gameObject);
		Assert.Equal("Custom/SiluetteShader", silhouette.shader.name);
		// The silhouette texture takes the body's 4x6 size and doubles as the _AlphaMap.
		Assert.Equal((4, 6), (silhouette.mainTexture.width, silhouette.mainTexture.height));
		Assert.Same(silhouette.mainTexture, silhouette.GetTexture("_AlphaMap"));
		Assert.Equal(new Vector3(0, 0, -250), first.localPosition);
		Assert.Equal(new Vector3(1.1f, 1.1f, 1), first.localScale);
		Host.Run(0.3f);
		Assert.Equal(2, Spawned());
		Host.Run(0.3f);
		Assert.Equal(3, Spawned());
		Assert.True(template != null);
		Host.Run(0.3f);
		Assert.True(template == null);
		Assert.Equal("3thShadow", points.transform.GetChild(2).GetChild(0).name);
		Assert.Equal(3, Spawned());
	}

	static ContainerSingletone Container() => Make("Container").AddComponent<ContainerSingletone>();

	/// <summary>
	/// The owner name R3_NUM selects Blob_3 from container.blobs, not Blob_1 or Blob_10. It spawns
	/// at the owner's position with z + 1 and the owner's rotation, and the owner is shrunk to
	/// zero. An N prefix, as in N10_NUM, works too.
	/// </summary>
	[Fact]
	public void InstantKlyaksa_SpawnsMatchingBlobAndHidesOwner()
	{
		var container = Container();
		var library = Make("Blobs");
		// The library is inactive, so the blob originals never wake. The clones are then found by
		// their "(Clone)" names.
		library.SetActive(false);
		foreach (string n in new[] { "Blob_3", "Blob_1", "Blob_10" }) container.blobs.Add(Make(n, library));
		var owner = Make("R3_NUM", null, 4, 5, 6);
		owner.transform.rotation = Quaternion.Euler(0, 0, 30);
		RunAction(owner, new InstantKlyaksa());
		var blob = GameObject.Find("Blob_3(Clone)");
		Near(new Vector3(4, 5, 7), blob.transform.position);
		Near(new Vector3(0, 0, 30), blob.transform.eulerAngles);
		Assert.Equal(Vector3.zero, owner.transform.localScale);

		RunAction(Make("N10_NUM"), new InstantKlyaksa());
		Assert.NotNull(GameObject.Find("Blob_10(Clone)"));
	}

	/// <summary>
	/// Predefined shadows "1_PERS_CONTROL".."5_PERS_CONTROL"; drawings "n_Pers_Drawing" in the
	/// container, whose first child (the character) has a disabled FSM waiting for "go" and a
	/// hidden "LoaderTexScenarForBox".
	/// </summary>
	AdaptiveInitializator HideAndSeek(int number)
	{
		// Size 384 is the half-height from which the placement tests compute their x and y.
		camera.orthographicSize = 384;
		var container = Container();
		var predefine = Make("Predefine");
		var library = Make("Drawings");
		library.SetActive(false);
		for (int n = 1; n <= 5; n++)
		{
			Make(n + "_PERS_CONTROL", predefine);
			var pers = Make(n + "_Pers", Make(n + "_Pers_Drawing", library));
			var fsm = FindAndSortTests.Listener(Make("Number", pers), "go");
			// The FSM stays disabled until the action enables it and sends "go"; the tests then
			// find it in the go state.
			fsm.enabled = false;
			Make("LoaderTexScenarForBox", Make("Box", pers)).SetActive(false);
			// container.characters holds the n_Pers_Drawing parents, not the n_Pers children that
			// end up placed.
			container.characters.Add(pers.transform.parent.gameObject);
		}
		var action = new AdaptiveInitializator
		{
			neededNumber = number, neededScale = new Vector3(2, 2, 1),
			charactersParent = Make("Characters"), shadowParent = Make("Shadows"), shadowsPredefine = predefine,
		};
		RunAction(Make("Game"), action);
		return action;
	}

	/// <summary>
	/// Number 1 gives three copies of shadow 1 and character 1 at x, 0 and -x, with z 4000, 2000
	/// and 0. Here x = 384 * aspect / 1.6 and y = -(384 - 150) / 1.6 = -146.25.
	/// </summary>
	[Fact]
	public void AdaptiveInitializator_PlacesShadowsAndCharacters()
	{
		var action = HideAndSeek(1);
		float x = 384 * camera.aspect / 1.6f, y = -(384 - 150) / 1.6f;
		var slots = new[] { action.firstNumber, action.secondNumber, action.thirdNumber };
		var places = new[] { new Vector3(x, y, 4000), new Vector3(0, y, 2000), new Vector3(-x, y, 0) };
		Transform characters = action.charactersParent.Value.transform;
		Assert.Equal(3, action.shadowParent.Value.transform.childCount);
		Assert.Equal(3, characters.childCount);
		for (int i = 0; i < 3; i++)
		{
			Transform shadow = slots[i].Value.transform, character = characters.GetChild(i);
			Assert.Equal("1_PERS_CONTROL", shadow.name);
			Assert.Same(action.shadowParent.Value.transform, shadow.parent);
			Near(places[i], shadow.localPosition);
			Near(new Vector3(2, 2, 1), shadow.localScale);
			Assert.Equal("1_Pers", character.name);
			Near(places[i], character.localPosition);
			Near(new Vector3(2, 2, 1), character.localScale);
			Assert.Equal("go", character.GetChild(0).GetComponent<PlayMakerFSM>().ActiveStateName);
			Assert.True(character.Find("Box/LoaderTexScenarForBox").gameObject.activeSelf);
		}
	}

	/// <summary>
	/// With the camera at y 60, both parents sit at y 128. Number 4 puts the 3 shadow in the middle
	/// and the 4 on one side. From that side's x, the 4 shadow is shifted 56 and its character 66.
	/// </summary>
	[Fact]
	public void AdaptiveInitializator_ShiftsFoursAndRaisesForHighCamera()
	{
		camera.transform.position = new Vector3(0, 60, -10);
		var action = HideAndSeek(4);
		float x = 384 * camera.aspect / 1.6f;
		Assert.Equal(128f, action.charactersParent.Value.transform.localPosition.y);
		Assert.Equal(128f, action.shadowParent.Value.transform.localPosition.y);
		Assert.Equal("3_PERS_CONTROL", action.secondNumber.Value.name);
		Assert.Equal(0f, action.secondNumber.Value.transform.localPosition.x);
		var four = new[] { action.firstNumber, action.thirdNumber }.Single(s => s.Value.name == "4_PERS_CONTROL").Value.transform;
		float side = four == action.firstNumber.Value.transform ? x : -x;
		Assert.Equal(side + 56, four.localPosition.x, 3);
		Transform character = action.charactersParent.Value.transform.Find("4_Pers");
		Assert.Equal(side + 66, character.localPosition.x, 3);
	}

	/// <summary>
	/// GameObj_ objects are moved into the monster's BOX_ slots, rightmost first: the pear at x 5
	/// goes to BOX_1, the apple at x 1 to BOX_2, and each lands at the slot's origin. Stone has no
	/// prefix and stays, and Hat between the boxes is skipped.
	/// </summary>
	[Fact]
	public void SortAndMoveFoodIntoCharacterControl_PutsRightmostFoodInFirstBox()
	{
		var food = Make("Food");
		var apple = Make("GameObj_Apple", food, 1);
		var pear = Make("GameObj_Pear", food, 5, 3);
		var stone = Make("Stone", food, 9);
		var monster = Make("Monster", null, 50);
		var slot1 = Make("Slot", Make("BOX_1", monster));
		Make("Head", Make("Hat", monster));
		var slot2 = Make("Slot", Make("BOX_2", monster));
		RunAction(food, new SortAndMoveFoodIntoCharacterControl { character = monster });
		Assert.Same(slot1.transform, pear.transform.parent);
		Assert.Same(slot2.transform, apple.transform.parent);
		Assert.Equal(Vector3.zero, pear.transform.localPosition);
		Assert.Same(food.transform, stone.transform.parent);
	}

	/// <summary>
	/// The FSM is already FINISHED, yet spawning goes on: one apple at once, a second by 0.3 s and
	/// a third by 1.3 s. The prefab is inactive while the clones are active, so the spawner
	/// activates them.
	/// </summary>
	[Fact]
	public void FoodCreator_KeepsSpawningAfterTheActionFinished()
	{
		var prefab = Make("Apple");
		prefab.SetActive(false);
		var owner = Make("Conveyer", null, 100, 100);
		var fsm = RunAction(owner, new FoodCreator { foodPrefab = prefab, currentPlayableIndex = 3 }, "FINISHED");
		Assert.Equal("FINISHED", fsm.ActiveStateName);
		Assert.Equal(1, owner.transform.childCount);
		Host.Run(0.3f);
		Assert.Equal(2, owner.transform.childCount);
		Host.Run(1f);
		Assert.Equal(3, owner.transform.childCount);
		foreach (Transform apple in owner.transform)
		{
			Vector3 p = apple.position;
			Assert.True(apple.gameObject.activeSelf && p.y == -2000 && p.x >= -1000 && p.x <= 1000 && p.z >= -1500 && p.z <= -350, p.ToString());
			Assert.Equal(new Vector3(1.25f, 1.25f, 0.1f), apple.localScale);
		}
	}
}
