/*
 * Checks the aspect-driven layout actions and components. Each test sets camera.aspect, runs a
 * PlayMaker action through Run or enables a component built by Inactive, and compares the
 * resulting position, scale, stored value or camera size with the value for that aspect band. The
 * vectors A, B, C and D differ, so every assertion shows which field was picked, and leaving
 * fields unset shows what each action falls back to. Near is shared with MovementTests through a
 * static import.
 */
using Assets.Scripts.Lornetra;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using Lornetra.InApp;
using UnityEngine;
using Xunit;

/// <summary>
/// Layout by screen aspect, and the camera and collider sizes.
/// </summary>
public class LayoutTests : HostTest
{
	/// <summary>
	/// Distinct values so a result reveals the field it came from; D is the scene value that
	/// components should keep.
	/// </summary>
	static readonly Vector3 A = new Vector3(1, 2, 3), B = new Vector3(4, 5, 6), C = new Vector3(7, 8, 9), D = new Vector3(2, 2, 2);

	/// <summary>
	/// Compares with a tolerance of 0.01 on the length of the difference, since parent scaling
	/// introduces float rounding.
	/// </summary>
	internal static void Near(Vector3 expected, Vector3 actual) =>
		Assert.True((expected - actual).magnitude < 1e-2f, $"expected {expected}, got {actual}");

	/// <summary>An owner under a parent at (100, 0, 0) scaled 2, the aspect set, the action run.</summary>
	Transform Run(float aspect, FsmStateAction action)
	{
		// The parent's offset and scale of 2 make world and local values differ, so Space.World
		// and Space.Self give different results.
		camera.aspect = aspect;
		var parent = new GameObject("Parent");
		parent.transform.position = new Vector3(100, 0, 0);
		parent.transform.localScale = new Vector3(2, 2, 2);
		var go = new GameObject("Owner");
		go.transform.SetParent(parent.transform);
		RunAction(go, action);
		return go.transform;
	}

	[Fact]
	public void Aspect_SetPos_SetsPositionByAspectBand()
	{
		// Aspect 0.6 picks p4, applied as the world position.
		Near(B, Run(0.6f, new Aspect_SetPos { pad = A, p4 = B, p5 = C, space = Space.World }).position);
	}

	[Fact]
	public void Aspect_SetPos_FallsBackPerBandAndHonoursSelfSpace()
	{
		// Aspects 0.5 and 0.53 pick p5 and androidWideValue; at 0.57 an unset p5 gives zero rather
		// than another band's value; 0.8 picks pad, set as the local position in Self space.
		Near(C, Run(0.5f, new Aspect_SetPos { p5 = C, space = Space.World }).position);
		Near(A, Run(0.53f, new Aspect_SetPos { androidWideValue = A, p5 = C, space = Space.World }).position);
		Near(Vector3.zero, Run(0.57f, new Aspect_SetPos { pad = A, p4 = B, space = Space.World }).position);
		Near(A, Run(0.8f, new Aspect_SetPos { pad = A, p4 = B, space = Space.Self }).localPosition);
	}

	[Fact]
	public void Aspect_SetScale_SetsWorldScaleByAspectBand()
	{
		// World scale p4 (2, 4, 8) under a parent scaled 2 gives localScale (1, 2, 4).
		Transform tr = Run(0.6f, new Aspect_SetScale { pad = A, p4 = new Vector3(2, 4, 8), space = Space.World });
		Near(new Vector3(1, 2, 4), tr.localScale);
		Near(new Vector3(2, 4, 8), tr.lossyScale);
	}

	[Fact]
	public void Aspect_SetScale_FallsBackPerBandAndHonoursSelfSpace()
	{
		// 0.47 picks iPhoneX; 0.4 with only pad set gives zero; 0.57 with p5 unset gives one,
		// unlike the position action; 0.635 picks p4 and 1.5 picks pad.
		Near(A, Run(0.47f, new Aspect_SetScale { iPhoneX = A, p5 = B, space = Space.Self }).localScale);
		Near(Vector3.zero, Run(0.4f, new Aspect_SetScale { pad = A, space = Space.Self }).localScale);
		Near(Vector3.one, Run(0.57f, new Aspect_SetScale { pad = A, p4 = B, space = Space.Self }).localScale);
		Near(C, Run(0.635f, new Aspect_SetScale { pad = A, p4 = C, space = Space.Self }).localScale);
		Near(A, Run(1.5f, new Aspect_SetScale { pad = A, space = Space.Self }).localScale);
	}

	[Fact]
	public void Aspect_SetV3_SetFloat_StoreValueOfAspectBand()
	{
		var v3 = new Aspect_SetV3 { pad = A, p4 = B, p5 = C };
		var f = new Aspect_SetFloat { pad = 1, p4 = 2, p5 = 3 };
		// At aspect 0.6 both store their p4 value: B and 2.
		Run(0.6f, v3);
		Run(0.6f, f);
		Near(B, v3.store.Value);
		Assert.Equal(2f, f.store.Value);
	}

	[Fact]
	public void Aspect_SetV3_SetFloat_FallBackPerBand()
	{
		var v3Narrow = new Aspect_SetV3 { p5 = C };
		var v3Unset = new Aspect_SetV3 { pad = A, p4 = B };
		var fNarrow = new Aspect_SetFloat { iPhoneX = 4, p5 = 3 };
		var fUnset = new Aspect_SetFloat { p4 = 2, p5 = 3 };
		// 0.51 stores p5; 0.55 with p5 unset stores Vector3.one; 0.5 prefers iPhoneX over p5; at
		// 0.7 an unset pad stores 0.
		Run(0.51f, v3Narrow);
		Run(0.55f, v3Unset);
		Run(0.5f, fNarrow);
		Run(0.7f, fUnset);
		Near(C, v3Narrow.store.Value);
		Near(Vector3.one, v3Unset.store.Value);
		Assert.Equal(4f, fNarrow.store.Value);
		Assert.Equal(0f, fUnset.store.Value);
	}

	[Fact]
	public void Aspect_Set_Cam_Size_BlendsSizeByAspect()
	{
		// The size blends between band values: 1.635 gives 810, halfway between p4 720 and p5 900;
		// 4/3 gives 602.35, just above pad 600; 9/16 gives p5 900.
		Run(4f / 3f, new Aspect_Set_Cam_Size { pad = 600, p4 = 720, p5 = 900 });
		Assert.Equal(602.35f, camera.orthographicSize, 2);
		Run(1.635f, new Aspect_Set_Cam_Size { pad = 600, p4 = 720, p5 = 900 });
		Assert.Equal(810f, camera.orthographicSize, 2);
		Run(9f / 16f, new Aspect_Set_Cam_Size { pad = 600, p4 = 720, p5 = 900 });
		Assert.Equal(900f, camera.orthographicSize, 2);
	}

	/// <summary>An inactive object with the component, so its fields are set before Awake, as a scene sets them.</summary>
	static T Inactive<T>(Vector3 localPosition, Vector3 localScale) where T : Component
	{
		var go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		go.transform.localPosition = localPosition;
		go.transform.localScale = localScale;
		return go.AddComponent<T>();
	}

	[Fact]
	public void SetPositionDependsApsect_SetScaleDependsOnApsect_PlaceByAspectBand()
	{
		// Both components start at position D.
		var pos = Inactive<SetPositionDependsApsect>(D, Vector3.one);
		pos.Aspect16x9 = A;
		pos.Aspect3x2 = B;
		var scale = Inactive<SetScaleDependsOnApsect>(D, Vector3.one);
		scale.iPhone5Scale = C;
		scale.iPadScale = B;
		// The scale component is enabled at 16/9 and the position one at 9/16; after the frame, at
		// 9/16, the position has Aspect16x9 (A) and the scale iPhone5Scale (C).
		camera.aspect = 16f / 9f;
		scale.gameObject.SetActive(true);
		camera.aspect = 9f / 16f;
		pos.gameObject.SetActive(true);
		Host.Step();
		Near(A, pos.transform.localPosition);
		Near(C, scale.transform.localScale);
	}

	[Fact]
	public void SetPositionDependsApsect_SetScaleDependsOnApsect_UnsetKeepsSceneValues()
	{
		var pos = Inactive<SetPositionDependsApsect>(D, Vector3.one);
		pos.Aspect16x9 = A;
		var scale = Inactive<SetScaleDependsOnApsect>(D, D);
		scale.iPhone5Scale = C;
		var wide = Inactive<SetScaleDependsOnApsect>(D, D);
		wide.iPhoneXScale = A;
		// At the final aspect 0.47, pos with only Aspect16x9 and scale with only iPhone5Scale keep
		// the scene value D, while wide takes iPhoneXScale.
		camera.aspect = 2f;
		scale.gameObject.SetActive(true);
		wide.gameObject.SetActive(true);
		camera.aspect = 0.47f;
		pos.gameObject.SetActive(true);
		Host.Step();
		Near(D, pos.transform.localPosition);
		Near(D, scale.transform.localScale);
		Near(A, wide.transform.localScale);
	}

	[Fact]
	public void SetDrawableCharacterParams_StoresLayoutByAspect()
	{
		// The same action at the needed aspect 0.5 and at a wider 0.6 stores different moves and
		// head offsets, checked below.
		var wide = new SetDrawableCharacterParams { neededAspect = 0.5f };
		var narrow = new SetDrawableCharacterParams { neededAspect = 0.5f };
		Run(0.6f, wide);
		Run(0.5f, narrow);
		Near(new Vector3(1.35f, 1.35f, 1), wide.toScale.Value);
		Near(new Vector3(0, -12, 5000), wide.toMove.Value);
		Assert.Equal(30f, wide.headOffset.Value);
		Assert.Equal(-30f, wide.resetHeadOffset.Value);
		Near(new Vector3(0, -150, 5000), narrow.toMove.Value);
		Assert.Equal(100f, narrow.headOffset.Value);
		Near(new Vector3(0, -130, 5000), narrow.storePosition.Value);
		Near(new Vector3(0.9f, 0.9f, 1), narrow.storeScale.Value);
	}

	[Fact]
	public void SetInAppScale_ParentsUnderCameraChildAndScalesEveryFrame()
	{
		// The view is parented under the camera's child, here "UI", as soon as the component is
		// added.
		var ui = new GameObject("UI");
		ui.transform.SetParent(camera.transform);
		camera.aspect = 2f;
		var view = new GameObject("InApp");
		view.AddComponent<SetInAppScale>();
		Assert.Same(ui.transform, view.transform.parent);
		Near(new Vector3(0.7f, 0.7f, 1), view.transform.localScale);

		// Detached, reset and given a new aspect, the view is re-parented and rescaled on the next
		// frame: 0.8 with y -60 at aspect 1.5, against 0.7 at aspect 2.
		view.transform.SetParent(null);
		view.transform.localScale = Vector3.one;
		camera.aspect = 1.5f;
		Host.Step();
		Assert.Same(ui.transform, view.transform.parent);
		Near(new Vector3(0.8f, 0.8f, 1), view.transform.localScale);
		Near(new Vector3(0, -60, 0), view.transform.localPosition);
	}

	[Fact]
	public void GetMainCameraParam_Get_BC_Size_StoreSizes()
	{
		// At aspect 2 the stored XSize is YSize times the aspect, 5 × 2 = 10, and the position is
		// the camera's (0, 0, -10).
		camera.aspect = 2f;
		var box = new GameObject("Box", typeof(BoxCollider));
		box.GetComponent<BoxCollider>().size = new Vector3(3, 4, 1);
		var cam = new GetMainCameraParam();
		// Get_BC_Size reads the target's BoxCollider size, 3 by 4.
		var bc = new Get_BC_Size { GO = Target(box) };
		RunAction(new GameObject("Owner"), cam);
		RunAction(new GameObject("Owner"), bc);
		Assert.Equal(10f, cam.XSize.Value);
		Assert.Equal(5f, cam.YSize.Value);
		Assert.Equal(2f, cam.aspect.Value);
		Near(new Vector3(0, 0, -10), cam.Pos.Value);
		Assert.Equal(3f, bc.XSize.Value);
		Assert.Equal(4f, bc.YSize.Value);
	}
}
