using System;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

/// <summary>
/// Shared set-up: a fresh engine with a main camera; runs one action in an FSM as PlayMaker does.
/// </summary>
public abstract class HostTest : IDisposable
{
	protected readonly Camera camera;

	protected HostTest()
	{
		Host.Reset();
		Messenger.eventTable.Clear();
		ScenarioPlayer.global_vars.Clear();
		var cameraObject = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
		cameraObject.transform.position = new Vector3(0, 0, -10);
		camera = cameraObject.GetComponent<Camera>();
	}

	public virtual void Dispose()
	{
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>
	/// Puts the action in the start state of a new FSM on the owner, with one state per event
	/// name (reached by that event), and steps the first frame.
	/// </summary>
	protected static PlayMakerFSM RunAction(GameObject owner, FsmStateAction action, params string[] events)
	{
		var fsm = owner.AddComponent<PlayMakerFSM>();
		fsm.AddState("Run", action);
		foreach (string name in events)
		{
			fsm.AddState(name);
			fsm.AddTransition("Run", name, name);
		}
		Host.Step();
		return fsm;
	}

	/// <summary>
	/// A press and release at the screen point, one frame each.
	/// </summary>
	protected static void Tap(Vector3 screen)
	{
		Host.PointerDown(screen);
		Host.Step();
		Host.PointerUp();
		Host.Step();
	}

	protected void Tap(GameObject target)
	{
		Tap(camera.WorldToScreenPoint(target.transform.position));
	}

	protected static FsmOwnerDefault Target(GameObject go)
	{
		return new FsmOwnerDefault { OwnerOption = OwnerDefaultOption.SpecifyGameObject, GameObject = go };
	}
}
