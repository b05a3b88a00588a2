// The start: plays the host's part for the logo scene (built in code, as engine scenes are not
// written), steps frames, taps the logo after the first second and prints the scene the game loads.
using System;
using Beldero.Utils;
using UnityEngine;

static class Program
{
	static void Main()
	{
		Host.Reset();
		int loaded = -1;
		Host.SceneLoaded = index => loaded = index;

		var cameraObject = new GameObject("Main Camera", typeof(Camera));
		cameraObject.tag = "MainCamera";
		cameraObject.transform.position = new Vector3(0, 0, -10);
		new GameObject("SceneFader", typeof(SceneFader));
		var logo = new GameObject("Logo", typeof(BoxCollider), typeof(LogoTap));
		logo.GetComponent<BoxCollider>().size = new Vector3(4, 4, 1);
		Console.WriteLine("Logo scene built: camera, logo with LogoTap and its collider, SceneFader.");

		Host.Run(1.2f);
		Console.WriteLine("Tapping the logo at the centre of the screen.");
		Host.PointerDown(new Vector3(Screen.width / 2f, Screen.height / 2f, 0));
		Host.Step();
		Host.PointerUp();
		for (int frame = 0; frame < 600 && loaded < 0; frame++) Host.Step();

		Console.WriteLine(loaded >= 0 ? $"Scene {loaded} was loaded after the tap." : "No scene was loaded.");
		foreach (Exception e in Host.Exceptions) Console.WriteLine("Error: " + e.Message);
	}
}
