/*
 * Tests PlayMaker actions that search an owner's children by position, index or name, then store,
 * sort, rename, move, activate or destroy what they find. Make is the shared builder for an object
 * at a local position under an optional parent. Listener gives an FSM whose active state shows
 * whether an event arrived. Repeat wraps RunAction so an action can be run again by sending
 * "again". Each test builds a small hierarchy, runs one action, then reads the action's store
 * fields or the hierarchy.
 */
using Assets.Scripts.Lornetra;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using MiniGame.HideAndSeek;
using MiniGames.HideAndSeek;
using UnityEngine;
using Xunit;

/// <summary>
/// Finding children, sorting them, and changing objects found by name or place.
/// </summary>
public class FindAndSortTests : HostTest
{
	internal static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		// false keeps the child's local values instead of preserving its world placement, so the
		// coordinates given are always relative to the parent.
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>An FSM idling in "Idle" that moves to the state named ev when it gets ev.</summary>
	internal static PlayMakerFSM Listener(GameObject go, string ev)
	{
		var fsm = go.AddComponent<PlayMakerFSM>();
		fsm.AddState("Idle");
		fsm.AddState(ev);
		fsm.AddTransition("Idle", ev, ev);
		return fsm;
	}

	/// <summary>Runs the action each time the FSM gets "again"; it waits in "Idle" in between.</summary>
	internal static PlayMakerFSM Repeat(GameObject owner, FsmStateAction action, params string[] events)
	{
		// The transitions below start from a state named Run, so they rely on RunAction having
		// placed the action in that state.
		var fsm = RunAction(owner, action, events);
		fsm.AddState("Idle");
		fsm.AddTransition("Run", "FINISHED", "Idle");
		fsm.AddTransition("Idle", "again", "Run");
		// Sent by hand so the FSM settles in Idle after the first run, ready for "again".
		fsm.SendEvent("FINISHED");
		return fsm;
	}

	/// <summary>
	/// Distances are measured from the owner at the origin. With z, Near at world (2, 2, 0) is 2.83
	/// away, against 5 for Far and about 50 for Deep. Without z, Deep at (1, 0) is only 1 away and
	/// wins.
	/// </summary>
	[Fact]
	public void CaltavelGetNearestChild_StoresNearestChildOnChosenAxes()
	{
		var owner = Make("Owner");
		var parent = Make("Parent", null, 2);
		Make("Far", parent, 3);
		var deep = Make("Deep", parent, -1, 0, 50);
		var near = Make("Near", parent, 0, 2);
		var all = new CaltavelGetNearestChild { ParentGO = parent };
		var flat = new CaltavelGetNearestChild { ParentGO = parent, Z = false };
		RunAction(owner, all);
		RunAction(owner, flat);
		Assert.Same(near, all.StoreGO.Value);
		Assert.Same(deep, flat.StoreGO.Value);
	}

	/// <summary>
	/// Each index is taken modulo the child count at its level. 3 mod 2 = 1 picks B among Root's
	/// two children, then 5 mod 3 = 2 picks B2.
	/// </summary>
	[Fact]
	public void GetChildNumNum_WalksIndexesModuloChildCount()
	{
		var root = Make("Root");
		Make("A", root);
		var b = Make("B", root);
		Make("B0", b);
		Make("B1", b);
		var b2 = Make("B2", b);
		var action = new GetChildNumNum { childIndexes = new FsmInt[] { 3, 5 } };
		RunAction(root, action);
		Assert.Same(b2, action.store.Value);
	}

	/// <summary>
	/// Only the shadow named like ParentGO counts; Cat is nearer but never matches. Dog at (1, 1,
	/// 100) lies sqrt 2 ≈ 1.414 away in x and y, so 1.5 finds it and 1.4 does not, which shows z is
	/// ignored.
	/// </summary>
	[Fact]
	public void PickShadowEventScript_SendsFoundOrNot()
	{
		var shadows = Make("Shadows");
		Make("Cat", shadows, 0.5f);
		var dog = Make("Dog", shadows, 1, 1, 100);
		PlayMakerFSM Pick(float distance, PickShadowEventScript action)
		{
			action.ParentShadow = shadows;
			action.ParentGO = Make("Dog");
			action.Distance = distance;
			action.CorrectShadowFounded = FsmEvent.GetFsmEvent("Found");
			action.Not = FsmEvent.GetFsmEvent("Not");
			var fsm = Make("Finger").AddComponent<PlayMakerFSM>();
			fsm.AddState("Run", action);
			fsm.AddState("Found");
			fsm.AddState("Not");
			fsm.AddTransition("Run", "Found", "Found");
			fsm.AddTransition("Run", "Not", "Not");
			// Found also leaves on Not, so a Not sent after a match would show.
			fsm.AddTransition("Found", "Not", "Not");
			Host.Step();
			return fsm;
		}
		var found = new PickShadowEventScript();
		Assert.Equal("Found", Pick(1.5f, found).ActiveStateName);
		Assert.Same(dog, found.store.Value);
		var missed = new PickShadowEventScript();
		Assert.Equal("Not", Pick(1.4f, missed).ActiveStateName);
		Assert.Null(missed.store.Value);
	}

	/// <summary>
	/// B is at world (0, 3), 2 from near's point in x and y despite z 40, so the answer is false.
	/// The clear point is 7.07 from A and 9.43 from B. storeValue starts false, so reading true
	/// proves it was written.
	/// </summary>
	[Fact]
	public void CheckPosForPikabooGO_FalseNearAnyChildOfEitherParent()
	{
		var p1 = Make("P1");
		Make("A", p1, 10);
		var p2 = Make("P2", null, 0, 1);
		Make("B", p2, 0, 2);
		var near = new CheckPosForPikabooGO { posToTest = new Vector3(0, 1, 40), Parent1 = p1, Parent2 = p2, distance = 2.5f };
		var clear = new CheckPosForPikabooGO { posToTest = new Vector3(5, -5, 0), Parent1 = p1, Parent2 = p2, distance = 2.5f, storeValue = false };
		RunAction(Make("Check"), near);
		RunAction(Make("Check"), clear);
		Assert.False(near.storeValue.Value);
		Assert.True(clear.storeValue.Value);
	}

	/// <summary>
	/// Sorted by x descending, the values 7, 3 and 1 go into the first, second and third stores.
	/// </summary>
	[Fact]
	public void SortingCharacters_StoresChildrenByDescendingX()
	{
		var owner = Make("Characters");
		var left = Make("L", owner, 1);
		var right = Make("R", owner, 7);
		var middle = Make("M", owner, 3);
		var action = new SortingCharacters();
		RunAction(owner, action);
		Assert.Same(right, action.storeFirstNumber.Value);
		Assert.Same(middle, action.storeSecondNumber.Value);
		Assert.Same(left, action.storeThirdNumber.Value);
	}

	[Fact]
	public void DestroyAllChildrenGO_DestroysEveryChild()
	{
		var owner = Make("Owner");
		var a = Make("A", owner);
		var b = Make("B", owner);
		RunAction(owner, new DestroyAllChildrenGO());
		Assert.True(a == null && b == null);
		Assert.Equal(0, owner.transform.childCount);
	}

	/// <summary>
	/// Empty has no child and is skipped. Only P1's first child is destroyed, so Second moves to
	/// index 0.
	/// </summary>
	[Fact]
	public void ClearMainMenuCharacters_DestroysFirstChildOfEachTarget()
	{
		var p1 = Make("P1");
		var first = Make("First", p1);
		var second = Make("Second", p1);
		var p2 = Make("P2");
		var only = Make("Only", p2);
		var empty = Make("Empty");
		RunAction(Make("Menu"), new ClearMainMenuCharacters { persControls = new FsmGameObject[] { p1, empty, p2 } });
		Assert.True(first == null && only == null);
		Assert.Same(second, p1.transform.GetChild(0).gameObject);
	}

	/// <summary>
	/// The empty FsmGameObject in the list is skipped, while both real objects are deactivated.
	/// </summary>
	[Fact]
	public void MassSetActiveGO_SetsEveryListedObject()
	{
		var a = Make("A");
		var b = Make("B");
		RunAction(Make("Owner"), new MassSetActiveGO { gameObjects = new FsmGameObject[] { a, new FsmGameObject(), b }, IsActive = false });
		Assert.False(a.activeSelf || b.activeSelf);
	}

	/// <summary>
	/// 3_NUM matches CorrectNum 3, so it is renamed R3_NUM and moved under the right parent. 10_NUM
	/// does not count as 1; it becomes N10_NUM under the wrong parent.
	/// </summary>
	[Fact]
	public void AddBoolToRightObj_RenamesAndMovesTappedNumber()
	{
		var right = Make("Right");
		var wrong = Make("Wrong");
		var three = Make("3_NUM");
		var ten = Make("10_NUM");
		RunAction(three, new AddBoolToRightObj { CorrectNum = 3, CorrectGObjParent = right, InCorrectGObjParent = wrong });
		RunAction(ten, new AddBoolToRightObj { CorrectNum = 1, CorrectGObjParent = right, InCorrectGObjParent = wrong });
		Assert.Equal("R3_NUM", three.name);
		Assert.Same(right.transform, three.transform.parent);
		Assert.Equal("N10_NUM", ten.name);
		Assert.Same(wrong.transform, ten.transform.parent);
	}

	/// <summary>
	/// 4_NUM matches needNum 4, so each run adds one to corrNum. After Repeat's first run and one
	/// more, the count is 2, and the third run sends replay.
	/// </summary>
	[Fact]
	public void CorrectRandomizerNums_SendsReplayAfterThreeInARow()
	{
		var action = new CorrectRandomizerNums { num = Make("4_NUM"), needNum = 4, replayEv = FsmEvent.GetFsmEvent("replay") };
		var fsm = Repeat(Make("Game"), action, "replay");
		fsm.SendEvent("again");
		Assert.Equal(2, action.corrNum.Value);
		fsm.SendEvent("again");
		Assert.Equal("replay", fsm.ActiveStateName);
	}

	/// <summary>
	/// A wrong number sets a streak of 2 back to 0 and counts one miss. A right number then gives
	/// (1, 0), which sends no replay, so the FSM waits in Idle.
	/// </summary>
	[Fact]
	public void CorrectRandomizerNums_WrongAnswerRestartsRightStreak()
	{
		var action = new CorrectRandomizerNums { num = Make("10_NUM"), needNum = 1, corrNum = 2, replayEv = FsmEvent.GetFsmEvent("replay") };
		var fsm = Repeat(Make("Game"), action, "replay");
		Assert.Equal((0, 1), (action.corrNum.Value, action.uncorrNum.Value));
		action.num.Value = Make("1_NUM");
		fsm.SendEvent("again");
		Assert.Equal((1, 0), (action.corrNum.Value, action.uncorrNum.Value));
		Assert.Equal("Idle", fsm.ActiveStateName);
	}

	/// <summary>
	/// The first round finds 5_NUM one level down, clears IsThisFirstRound and sets a wait between
	/// 1.2 and 1.8.
	/// </summary>
	[Fact]
	public void ChangerToCorrectNum_FirstRoundStoresCorrectChild()
	{
		var owner = Make("Numbers");
		Make("2_NUM", owner);
		var five = Make("5_NUM", Make("Row", owner));
		var action = new ChangerToCorrectNum { CorrectNumber = 5 };
		RunAction(owner, action);
		Assert.Same(five, action.storeResult.Value);
		Assert.False(action.IsThisFirstRound.Value);
		Assert.InRange(action.TimeForWait.Value, 1.2f, 1.8f);
	}

	/// <summary>
	/// In a later round, the stored object is some direct child of the owner, not necessarily
	/// 30_NUM. With no 7_NUM child, the store keeps Kept, but the round flag still clears.
	/// </summary>
	[Fact]
	public void ChangerToCorrectNum_LaterRoundsWithoutChancePickARandomChildAndAMissingChildKeepsTheStore()
	{
		var owner = Make("Numbers");
		Make("30_NUM", owner);
		Make("2_NUM", owner);
		var kept = Make("Kept");
		var noChance = new ChangerToCorrectNum { CorrectNumber = 30, IsThisFirstRound = false, storeResult = kept };
		var noChild = new ChangerToCorrectNum { CorrectNumber = 7, storeResult = kept };
		RunAction(owner, noChance);
		RunAction(owner, noChild);
		Assert.Same(owner.transform, noChance.storeResult.Value.transform.parent);
		Assert.Same(kept, noChild.storeResult.Value);
		Assert.False(noChild.IsThisFirstRound.Value);
	}

	/// <summary>
	/// Each Looker under Vedro points its right axis at the owner: up for an owner at (0, 5), then
	/// left at (-3, 0). The second check comes a step later, so it keeps following after the action
	/// ran.
	/// </summary>
	[Fact]
	public void LoockerControl_LookersFollowOwner()
	{
		var bucket = Make("Vedro");
		var eye = Make("Eye", Make("Face", bucket)).AddComponent<Looker>();
		var owner = Make("Blob", null, 0, 5);
		RunAction(owner, new LoockerControl { Vedro = bucket });
		Host.Step();
		Assert.True(Vector3.Distance(Vector3.up, eye.transform.right) < 1e-4f);
		owner.transform.position = new Vector3(-3, 0, 0);
		Host.Step();
		Assert.True(Vector3.Distance(Vector3.left, eye.transform.right) < 1e-4f);
	}

	/// <summary>
	/// The screen object is written into index 2 of the scroll controller's tkIgnoreBounds.
	/// </summary>
	[Fact]
	public void AddTkIgnoreBounce_FillsSlotTwo()
	{
		var scroll = Make("Bobr").AddComponent<MonstersScrollController>();
		var screen = Make("Screen");
		RunAction(Make("Owner"), new AddTkIgnoreBounce { bobr = scroll.gameObject, screen = screen });
		Assert.Same(screen, scroll.tkIgnoreBounds[2]);
	}

	/// <summary>
	/// The owner name Cat matches Cat_1 and BigCat but not Dog. Each match's child FSM receives
	/// TakingComponent.
	/// </summary>
	[Fact]
	public void SendHintEvent_SendsTakingComponentToMatchingChildren()
	{
		var parent = Make("Pictures");
		PlayMakerFSM Picture(string name) => Listener(Make("Pic", Make(name, parent)), "TakingComponent");
		var cat = Picture("Cat_1");
		var bigCat = Picture("BigCat");
		var dog = Picture("Dog");
		// A step lets the listener FSMs start in Idle before the event arrives.
		Host.Step();
		RunAction(Make("Cat"), new SendHintEvent { parent = parent });
		Assert.Equal("TakingComponent", cat.ActiveStateName);
		Assert.Equal("TakingComponent", bigCat.ActiveStateName);
		Assert.Equal("Idle", dog.ActiveStateName);
	}
}
