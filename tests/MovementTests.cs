/*
 * Checks movement actions and components frame by frame. Objects are placed with At, actions run
 * in an FSM through RunAction, and time advances with Host.Run or Host.Step. Assertions compare
 * positions, rotations and the FSM state, which shows whether the finish event was sent. Several
 * expected positions are computed from Time.time, so they hold whatever frame length the host
 * used. Bucket supplies an FSM whose move to Timer shows that an action sent it "UpdateTimer".
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using Lornetra.HideAndSeekGame;
using SuperNumbers.MiniGames.ConveyerGame;
using UnityEngine;
using Xunit;
using static LayoutTests;

/// <summary>
/// Movement of objects and of the camera.
/// </summary>
public class MovementTests : HostTest
{
	/// <summary>
	/// Creates a fresh event rather than looking up a global one.
	/// </summary>
	static FsmEvent Ev(string name) => new FsmEvent(name);

	static GameObject At(float x, float y, float z = 0)
	{
		var go = new GameObject("Blob");
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	/// <summary>A bucket whose FSM goes from Idle to Timer on "UpdateTimer".</summary>
	static PlayMakerFSM Bucket(float x, float y)
	{
		var fsm = At(x, y).AddComponent<PlayMakerFSM>();
		fsm.AddState("Idle");
		fsm.AddState("Timer");
		fsm.AddTransition("Idle", "UpdateTimer", "Timer");
		return fsm;
	}

	/// <summary>The pointer (z 0) over a world point.</summary>
	Vector3 ScreenAt(float x, float y)
	{
		// Zeroing z leaves only the screen x and y for the pointer.
		Vector3 p = camera.WorldToScreenPoint(new Vector3(x, y, 0));
		return new Vector3(p.x, p.y, 0);
	}

	[Fact]
	public void MoveToPosBySpeed_MovesAtSpeedThenSendsFinish()
	{
		var go = At(0, 7, 5);
		// At speed 50 toward x 100, the object is at 50 × t after one second and arrives near two
		// seconds, keeping y 7 and z 5.
		var fsm = RunAction(go, new MoveToPosBySpeed { Xpos = 100, speed = 50, FinishEv = Ev("Done") }, "Done");
		Host.Run(1f);
		Assert.Equal(50 * Time.time, go.transform.position.x, 2);
		Assert.Equal("Run", fsm.ActiveStateName);
		Host.Run(1.1f);
		Assert.Equal("Done", fsm.ActiveStateName);
		Near(new Vector3(100, 7, 5), go.transform.position);
	}

	[Fact]
	public void MoveToPositionByTime_MovesOverTimeThenSendsFinish()
	{
		var go = At(50, 0, 3);
		// With X set, x goes from 50 to 0 and y to 10 over one second, with z kept at 3.
		var fsm = RunAction(go, new MoveToPositionByTime { Xpos = 0, X = true, Ypos = 10, time = 1, FinishEv = Ev("Done") }, "Done");
		Host.Run(0.5f);
		Near(new Vector3(50 - 50 * Time.time, 10 * Time.time, 3), go.transform.position);
		Host.Run(0.6f);
		Assert.Equal("Done", fsm.ActiveStateName);
		Near(new Vector3(0, 10, 3), go.transform.position);
	}

	[Fact]
	public void MoveToPositionByTime_SnapsToTargetWhenLeftEarly()
	{
		var go = At(50, 0, 3);
		// X is not set, so leaving the state early at 0.2 s snaps y to 10 while x stays at 50.
		var fsm = RunAction(go, new MoveToPositionByTime { Xpos = 0, Ypos = 10, time = 1 }, "Cancel");
		Host.Run(0.2f);
		fsm.SendEvent("Cancel");
		Assert.Equal("Cancel", fsm.ActiveStateName);
		Near(new Vector3(50, 10, 3), go.transform.position);
	}

	[Fact]
	public void Mover4Firework_FliesAndSpinsUntilTimer()
	{
		var go = At(0, 0, 40);
		// Expected x is 10t; y lies between the gravity path 20t - 5t² and the straight 20t; Yspd
		// has lost 10t; z rotates at -90° per second; the timer event fires by the end of one
		// second.
		var action = new Mover4Firework { Gravity = 10, Xspd = 10, Yspd = 20, TimeForFly = 1, spdrotate = 90, timerEvent = Ev("Boom") };
		var fsm = RunAction(go, action, "Boom");
		Host.Run(0.5f);
		float t = Time.time;
		Assert.Equal(10 * t, go.transform.position.x, 3);
		Assert.InRange(go.transform.position.y, 20 * t - 5 * t * t, 20 * t);
		Assert.Equal(40f, go.transform.position.z);
		Assert.Equal(20 - 10 * t, action.Yspd.Value, 3);
		Assert.Equal(360 - 90 * t, go.transform.eulerAngles.z, 1);
		Assert.Equal("Run", fsm.ActiveStateName);
		Host.Run(0.5f);
		Assert.Equal("Boom", fsm.ActiveStateName);
	}

	[Fact]
	public void MoverForSecondGame_BouncesAndWritesSpeedsBackOnExit()
	{
		var go = At(95, 5, 7);
		var action = new MoverForSecondGame
		{
			MinSpeed = new Vector2(40, 30), MaxSpeed = new Vector2(40, 30), MinPosition = new Vector2(-100, 0),
			MaxPosition = new Vector2(100, 100), XSpeedv = 100, YSpeedv = -100, rightLeft = true,
		};
		var fsm = RunAction(go, action, "Stop");
		// The expected terms are 100/60 and 100 × 0.1 at the starting speeds, then 40 × 0.1 and 30
		// × 0.1 with both directions reversed, after x passes 100 and y passes 0.
		Host.Step(0.1f);
		Host.Step(0.1f);
		Near(new Vector3(95 + 100 / 60f + 10 - 4, 5 - 100 / 60f - 10 + 3, 7), go.transform.position);
		// On exit the speeds are written back: X -40 and Y 30, with rightLeft false.
		fsm.SendEvent("Stop");
		Assert.Equal(-40f, action.XSpeedv.Value);
		Assert.Equal(30f, action.YSpeedv.Value);
		Assert.False(action.rightLeft.Value);
	}

	[Fact]
	public void MoverForSecondGame_ClampsStartAndBouncesOffLeftWall()
	{
		var bounds = new { min = new Vector2(-100, 0), max = new Vector2(100, 100) };
		var clamped = new MoverForSecondGame { MinPosition = bounds.min, MaxPosition = bounds.max, XSpeedv = 60, rightLeft = false };
		// A start outside the bounds is moved just inside, to (98, 1); with rightLeft false the
		// written X speed is -60.
		var go = At(200, -50);
		var fsm = RunAction(go, clamped, "Stop");
		Near(new Vector3(99 - 1, 1, 0), go.transform.position);
		fsm.SendEvent("Stop");
		Assert.Equal(-60f, clamped.XSpeedv.Value);

		var left = new MoverForSecondGame
		{
			MinSpeed = new Vector2(40, 0), MaxSpeed = new Vector2(40, 0), MinPosition = bounds.min, MaxPosition = bounds.max,
			XSpeedv = -100, rightLeft = true,
		};
		// From x -95 at speed -100, the 0.1 s step passes the left wall at -100, so the speed
		// turns to +40 and rightLeft becomes false.
		fsm = RunAction(At(-95, 50), left, "Stop");
		Host.Step(0.1f);
		fsm.SendEvent("Stop");
		Assert.Equal(40f, left.XSpeedv.Value);
		Assert.False(left.rightLeft.Value);
	}

	[Fact]
	public void KlyaksaFalling_FallsUntilNearBucket()
	{
		var go = At(0, 500);
		var action = new KlyaksaFalling { speed = 100, MinY = -1000, MinYOtpuskaniye = -2000, Vedro = At(0, 0), CheckedDistanceToVedro = 100, ArrivedEvent = Ev("Arrived") };
		var fsm = RunAction(go, action, "Arrived");
		// Falling at 100 from y 500 toward a bucket at the origin, y is about 120 at 3.8 s, still
		// outside 100; by 4.1 s ArrivedEvent has fired with y between 98 and 100.
		Host.Run(3.8f);
		Assert.Equal("Run", fsm.ActiveStateName);
		Assert.Equal(500 - 100 * Time.time, go.transform.position.y, 2);
		Host.Run(0.3f);
		Assert.Equal("Arrived", fsm.ActiveStateName);
		Assert.InRange(go.transform.position.y, 98f, 100f);
	}

	[Fact]
	public void KlyaksaFalling_EndsAtRaisedFloorOrCrawlsFromLowStart()
	{
		KlyaksaFalling Falling() => new KlyaksaFalling
		{
			speed = 100, MinY = 0, Vedro = At(1000, 0), CheckedDistanceToVedro = 100,
			ArrivedEvent = Ev("Arrived"), EndFalling = Ev("End"), ToOtpolzaniye = Ev("Crawl"),
		};
		// With aspect 0.47 and MinY 0, the fall from 300 ends between 1.5 and 1.7 s, between y 150
		// and 130 rather than at 0; a start at -10 goes straight to Crawl, and one 50 from the
		// bucket arrives at once.
		camera.aspect = 0.47f;
		var falling = RunAction(At(0, 300), Falling(), "Arrived", "End", "Crawl");
		var low = RunAction(At(0, -10), Falling(), "Arrived", "End", "Crawl");
		var near = RunAction(At(950, -10), Falling(), "Arrived", "End", "Crawl");
		Assert.Equal("Crawl", low.ActiveStateName);
		Assert.Equal("Arrived", near.ActiveStateName);
		Host.Run(1.5f);
		Assert.Equal("Run", falling.ActiveStateName);
		Host.Run(0.2f);
		Assert.Equal("End", falling.ActiveStateName);
	}

	[Fact]
	public void KlyaksaOtpolzanie_CrawlsUntilNearBucket()
	{
		var go = At(300, 20);
		var fsm = RunAction(go, new KlyaksaOtpolzanie { speed = -100, DistanceToVedro = 50, Vedro = At(0, 0), ArrivedEvent = Ev("Arrived") }, "Arrived");
		// Moving at speed -100 from x 300, x is 60 at 2.4 s, beyond the 50 distance; by 2.6 s it
		// has arrived.
		Host.Run(2.4f);
		Assert.Equal("Run", fsm.ActiveStateName);
		Near(new Vector3(300 - 100 * Time.time, 20, 0), go.transform.position);
		Host.Run(0.2f);
		Assert.Equal("Arrived", fsm.ActiveStateName);
	}

	[Fact]
	public void FollowMouse_Number_FollowsPointerUntilRelease()
	{
		var go = At(1, 1);
		// The press must exist before the action starts.
		Host.PointerDown(ScreenAt(0, 0));
		var fsm = RunAction(go, new FollowMouse_Number { CustomMouseUpEvent = Ev("Up") }, "Up");
		// While dragged, the object is raised to z 7990 and follows the pointer's movement,
		// keeping its offset: the pointer moves by (3, 2) and the object goes from (1, 1) to (4,
		// 3).
		Near(new Vector3(1, 1, 7990), go.transform.position);
		Host.PointerMove(ScreenAt(3, 2));
		Host.Step();
		Near(new Vector3(4, 3, 7990), go.transform.position);
		Assert.Equal("Run", fsm.ActiveStateName);
		Host.PointerUp();
		Host.Step();
		Assert.Equal("Up", fsm.ActiveStateName);
	}

	[Fact]
	public void FollowMouse_Number_TurnsUprightArrivesAtBucketAndSetsDepth()
	{
		// The bucket is at x 3, two units from the start.
		var bucket = Bucket(3, 0);
		var go = At(1, 0, 50);
		go.transform.rotation = Quaternion.Euler(0, 0, 30);
		var action = new FollowMouse_Number
		{
			Vedro = bucket.gameObject, CheckedDistanceToVedro = 1.5f, ArrivedEvent = Ev("Arrived"),
			needRotateToZero = true, needToReturnByZ = true, needToSpeshialAction = true,
		};
		Host.PointerDown(ScreenAt(0, 0));
		var fsm = RunAction(go, action, "Arrived");
		// While held, the object turns upright, clears needRotateToZero and sends UpdateTimer to
		// the bucket; moving the pointer by 3 brings it onto the bucket, floatToSA keeps the
		// original z 50, and z ends at 7990.
		Host.Run(0.5f);
		Assert.Equal("Timer", bucket.ActiveStateName);
		Assert.True(go.transform.rotation == Quaternion.identity);
		Assert.False(action.needRotateToZero.Value);
		Assert.Equal("Run", fsm.ActiveStateName);
		Host.PointerMove(ScreenAt(3, 0));
		Host.Step();
		Assert.Equal("Arrived", fsm.ActiveStateName);
		Assert.Equal(50f, action.floatToSA.Value);
		Assert.Equal(7990f, go.transform.position.z);
	}

	[Fact]
	public void FollowMouse_Klyaksa_DragsToBucketAndSetsDepthOnExit()
	{
		var bucket = Bucket(3, 0);
		var go = At(1, 0, 50);
		var action = new FollowMouse_Klyaksa
		{
			cameraObj = camera.gameObject, Vedro = bucket.gameObject, CheckedDistanceToVedro = 1.5f,
			ArrivedEvent = Ev("Arrived"), needToReturnByZ = true,
		};
		Host.PointerDown(ScreenAt(0, 0));
		var fsm = RunAction(go, action, "Arrived");
		// Dragging raises z to 3990 and messages the bucket at once; a pointer moved by 2.5 puts x
		// at 3.5, within 1.5 of the bucket; on exit z is a multiple of 100 between -3900 and
		// -2000.
		Near(new Vector3(1, 0, 3990), go.transform.position);
		Assert.Equal("Timer", bucket.ActiveStateName);
		Host.PointerMove(ScreenAt(2.5f, 0));
		Host.Step();
		Assert.Equal("Arrived", fsm.ActiveStateName);
		Assert.Equal(3.5f, go.transform.position.x, 3);
		float z = go.transform.position.z;
		Assert.InRange(z, -3900f, -2000f);
		Assert.Equal(0f, z % 100);
	}

	[Fact]
	public void FollowMouse_Klyaksa_SendsMouseUpOnReleaseOrWithoutPress()
	{
		FollowMouse_Klyaksa Drag() => new FollowMouse_Klyaksa { cameraObj = camera.gameObject, CustomMouseUpEvent = Ev("Up") };
		// Without a press the action sends CustomMouseUpEvent at once; with one it waits for the
		// release.
		var unpressed = RunAction(At(1, 1), Drag(), "Up");
		Assert.Equal("Up", unpressed.ActiveStateName);
		Host.PointerDown(ScreenAt(0, 0));
		var pressed = RunAction(At(1, 1), Drag(), "Up");
		Host.Step();
		Assert.Equal("Run", pressed.ActiveStateName);
		Host.PointerUp();
		Host.Step();
		Assert.Equal("Up", pressed.ActiveStateName);
	}

	[Fact]
	public void Caltavel_AnimZeroAction_MovesParentByScaledChildOffset()
	{
		// The child's local offset (1, 1, 5) scaled by (2, 3, 1) is (2, 3, 5), so the parent moves
		// from (10, 0, 0) to (12, 3, 5), while the child is zeroed and stays where it was in the
		// world.
		var parent = At(10, 0);
		parent.transform.localScale = new Vector3(2, 3, 1);
		var child = new GameObject("Child");
		child.transform.SetParent(parent.transform);
		child.transform.localPosition = new Vector3(1, 1, 5);
		RunAction(child, new Caltavel_AnimZeroAction());
		Near(new Vector3(12, 3, 5), parent.transform.position);
		Near(Vector3.zero, child.transform.localPosition);
		Near(new Vector3(12, 3, 5), child.transform.position);
	}

	[Fact]
	public void Monster_Pryatki_ChangePosForAlphaKletka_TruncatesToMultiplesOf64()
	{
		// Each coordinate is truncated toward zero to a multiple of 64: 130 becomes 128 and -70
		// becomes -64, not -128 as flooring would give; z is kept.
		var cell = At(130, -70, 5);
		RunAction(new GameObject("Owner"), new Monster_Pryatki_ChangePosForAlphaKletka { Kletka = cell });
		Near(new Vector3(128, -64, 5), cell.transform.position);
	}

	[Fact]
	public void ResolvePosition_SpreadsChildrenInZ()
	{
		var owner = new GameObject("Owner");
		var children = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			children[i] = new GameObject("C" + i).transform;
			children[i].SetParent(owner.transform);
			children[i].localPosition = new Vector3(i, 1, 77);
		}
		// Each child keeps x and y and gets z equal to 2000 times its index, replacing 77.
		RunAction(owner, new ResolvePosition());
		for (int i = 0; i < 3; i++) Near(new Vector3(i, 1, 2000 * i), children[i].localPosition);
	}

	[Fact]
	public void ConveyerController_SlidesToFinishThenRemovesItself()
	{
		camera.orthographicSize = 350;
		camera.aspect = 2;
		// With size 350 and aspect 2 the conveyer starts at (300, -200, 900), is at x 275 after
		// the first frame, and ends at x 100 after half a second, removing its component but not
		// the object.
		var conveyer = new GameObject("Conveyer", typeof(ConveyerController));
		Near(new Vector3(300, -200, 900), conveyer.transform.localPosition);
		Host.Step();
		Assert.Equal(275f, conveyer.transform.localPosition.x, 2);
		Host.Run(0.5f);
		Assert.True(conveyer.GetComponent<ConveyerController>() == null);
		Assert.False(conveyer == null);
		Near(new Vector3(100, -200, 900), conveyer.transform.localPosition);
	}

	/// <summary>A 1024x768 screen with a TouchCamera of size 768 (touches count between y 185 and 698).</summary>
	TouchCamera TouchCam(bool swipe)
	{
		camera.orthographicSize = 768;
		// The step lets the component initialise before any touches are set.
		var touch = camera.gameObject.AddComponent<TouchCamera>();
		touch.swipeMode = swipe;
		Host.Step();
		return touch;
	}

	/// <summary>
	/// Sets the active touches and runs one frame with them.
	/// </summary>
	void Touches(params Vector2[] points)
	{
		Host.SetTouches(points);
		Host.Step();
	}

	[Fact]
	public void TouchCamera_PansAndPinchZooms()
	{
		TouchCam(true);
		// In swipe mode, a one-finger move of 100 pixels left pans the camera 200 units right:
		// size 768 spans 1536 units over 768 pixels, 2 units per pixel.
		Touches(new Vector2(512, 384));
		Touches(new Vector2(412, 384));
		Near(new Vector3(200, 0, -10), camera.transform.position);
		// Doubling the finger gap from 100 to 200 around the same centre halves the size to 384
		// and leaves the camera in place; the size is also drawn as a GUI label.
		Touches(new Vector2(462, 384), new Vector2(562, 384));
		Touches(new Vector2(412, 384), new Vector2(612, 384));
		Assert.Equal(384f, camera.orthographicSize, 2);
		Near(new Vector3(200, 0, -10), camera.transform.position);
		Assert.Contains("384", Host.GuiLabels);
	}

	[Fact]
	public void TouchCamera_LimitsZoomPanAndPosition()
	{
		TouchCam(false);
		// Without swipe mode, one finger does not pan.
		Touches(new Vector2(512, 384));
		Touches(new Vector2(412, 384));
		Near(new Vector3(0, 0, -10), camera.transform.position);
		// Narrowing the gap from 400 to 20 is capped at 1.2 × 768, widening back to 400 is capped
		// at 768 / 15, and touches at y 100, below 185, are ignored.
		Touches(new Vector2(312, 384), new Vector2(712, 384));
		Touches(new Vector2(502, 384), new Vector2(522, 384));
		Assert.Equal(768 * 1.2f, camera.orthographicSize, 2);
		Touches(new Vector2(312, 384), new Vector2(712, 384));
		Assert.Equal(768 / 15f, camera.orthographicSize, 2);
		Touches(new Vector2(112, 100), new Vector2(912, 100));
		Assert.Equal(768 / 15f, camera.orthographicSize, 2);

		// Once released, within a second a size below 768 / 10 returns to it, the position is
		// clamped to (1024, -1024), and a size of 1000 returns to 768.
		Host.SetTouches();
		camera.transform.position = new Vector3(5000, -5000, -10);
		Host.Run(1f);
		Assert.Equal(768 / 10f, camera.orthographicSize, 2);
		Near(new Vector3(1024, -1024, -10), camera.transform.position);
		camera.orthographicSize = 1000;
		Host.Run(1f);
		Assert.Equal(768f, camera.orthographicSize, 2);
	}
}
