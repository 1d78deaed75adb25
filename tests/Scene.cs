using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The host's part shared by the tests: a fresh engine and store for each test, and objects built
/// as a scene holds them.
/// </summary>
public abstract class Scene
{
	protected Scene()
	{
		Host.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
		Directory.CreateDirectory(Application.persistentDataPath);
	}

	/// <summary>A scene object; Awake runs for its components once the build returns.</summary>
	protected static GameObject Obj(string name, string tag = "Untagged", GameObject parent = null)
	{
		var g = new GameObject(name) { tag = tag };
		if (parent != null) g.transform.parent = parent.transform;
		return g;
	}

	/// <summary>A GUITexture button covering the given screen rect.</summary>
	protected static GameObject Button(string name, Rect inset)
	{
		GameObject g = Obj(name);
		g.AddComponent<GUITexture>().pixelInset = inset;
		return g;
	}

	protected static Touch Finger(float x, float y, TouchPhase phase)
	{
		return new Touch { position = new Vector2(x, y), phase = phase };
	}

	/// <summary>A touch down and up at one point, one frame each.</summary>
	protected static void Tap(float x, float y)
	{
		Host.SetTouches(Finger(x, y, TouchPhase.Began));
		Host.Step();
		Host.SetTouches(Finger(x, y, TouchPhase.Ended));
		Host.Step();
	}
}
