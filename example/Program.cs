// The host's part of starting the game: the first scene's objects, then frames until the first scene
// is asked for, then the log.
using System;
using QuareDor.Main;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// What the first scene holds: an object with MainRoot and MainView, a child with the camera and
	/// the audio listener.
	/// </summary>
	public static GameObject FirstScene()
	{
		GameObject main = new GameObject("Main");
		main.AddComponent<MainRoot>();
		main.AddComponent<MainView>();
		GameObject camera = new GameObject("Camera");
		camera.transform.parent = main.transform;
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioListener>();
		return main;
	}

	public static void Main()
	{
		FirstScene();
		for (int frame = 0; frame < 100 && Host.scenes.Count == 0; frame++)
		{
			Host.Frame();
		}

		foreach (string line in Host.log)
		{
			Console.WriteLine(line);
		}
		Console.WriteLine("Scene asked for: " + string.Join(", ", Host.scenes) + " with LoaderData.scenesToLoad = " + LoaderData.scenesToLoad);
	}
}
