// One forest round on the engine stand-in, doing the host's part: it builds the objects the round
// needs, sends the pickups' contacts as the physics would, pauses with Escape, taps Quit and prints
// what the results screen drew and the lifetime totals saved in the store.
using System;
using System.IO;
using UnityEngine;

static class Example
{
	static GameObject Obj(string name, string tag = "Untagged", bool active = true)
	{
		var g = new GameObject(name) { tag = tag };
		g.SetActive(active);
		return g;
	}

	static T Counter<T>(string tag) where T : Component
	{
		GameObject g = Obj(tag, tag);
		g.AddComponent<GUIText>();
		return g.AddComponent<T>();
	}

	/// <summary>
	/// The touch is handed to the next Step only, and Step then clears it, so each call gives
	/// exactly one frame with this one touch.
	/// </summary>
	static void Touch(float x, float y, TouchPhase phase)
	{
		Host.SetTouches(new Touch { position = new Vector2(x, y), phase = phase });
		Host.Step();
	}

	static void Main()
	{
		// A fresh random folder becomes persistentDataPath, so the store starts with no saved file
		// and writes its file here; the folder is deleted at the end.
		string folder = Path.Combine(Path.GetTempPath(), "forest-example-" + Path.GetRandomFileName());
		Directory.CreateDirectory(folder);
		Application.persistentDataPath = folder;

		// These are captured by the build lambda, so the contacts can be sent after Load returns.
		GameObject coin = null, lantern = null;
		Collider player = null;
		// Host.Load wakes the components only after this lambda returns, so every field wired
		// below is already set when Awake and OnEnable run.
		Host.Load(() =>
		{
			Obj("popUpAlert", "popUpAlert");
			ForestControls controls = Obj("gameController", "GameController").AddComponent<ForestControls>();
			controls.pauseButtonScript = Obj("pauseButton").AddComponent<BackButton>();
			controls.backButton = Obj("backButton", active: false);
			controls.pauseBackground = Obj("pauseBackground", active: false);
			controls.soundsButton = Obj("soundsButton", active: false);
			controls.joypadButton = Obj("joypadButton", active: false);
			controls.quitButton = Obj("quitButton", active: false);
			// HitTest adds this inset to the transform's screen-fraction position. At position (0,
			// 0) on the 1280 by 800 screen, the button covers x 540 to 740 and y 500 to 580, which
			// is where the taps at (640, 540) land.
			controls.quitButton.AddComponent<ButtonPauseQuit>().guiTexture.pixelInset = new Rect(540, 500, 200, 80);

			Counter<PointsCounter>("pointsCounter");
			Counter<LampsCounter>("lampsCounter");
			TimeCounter time = Counter<TimeCounter>("timeCounter");
			time.secondUnits = Obj("seconds").AddComponent<GUIText>();
			time.minuteUnits = Obj("minutes").AddComponent<GUIText>();

			player = Obj("makura", "makuraPlayer").AddComponent<BoxCollider>();
			coin = Obj("coin");
			coin.AddComponent<AudioSource>().clip = Host.Clip(1f);
			coin.AddComponent<Rigidbody>();
			coin.AddComponent<SphereCollider>();
			coin.AddComponent<CoinTrigger>().points = 5;
			lantern = Obj("lantern");
			lantern.AddComponent<AudioSource>().clip = Host.Clip(1f);
			lantern.AddComponent<LampTrigger>();

			DashBoard board = Obj("dashBoard").AddComponent<DashBoard>();
			board.backgroundGM = Obj("boardBackground", active: false);
			board.restartGM = Obj("restart", active: false);
			board.goMenuGM = Obj("menu", active: false);
			board.TextGM = Obj("boardText", active: false);
		});

		// The first Step runs Start on each behaviour, because Load does not run Start.
		Host.Step();
		// Each Collision carries the player's collider as the other collider at its one contact
		// point.
		coin.SendMessage("OnCollisionEnter", new Collision(player));
		lantern.SendMessage("OnCollisionEnter", new Collision(player));
		// This is about 500 frames of 0.02 s, so ten seconds of game time pass.
		Host.Run(10f);
		// Escape is pressed only during the next Step.
		Host.PressKey(KeyCode.Escape);
		Host.Step();
		// Began and Ended arrive on separate frames.
		Touch(640, 540, TouchPhase.Began);
		Touch(640, 540, TouchPhase.Ended);

		Console.WriteLine("Results screen:");
		// Labels are cleared before each frame's OnGUI, so only the last frame's drawing is read
		// here. The labels are read in pairs, and an odd last label is skipped.
		for (int i = 0; i + 1 < Host.labels.Count; i += 2)
			Console.WriteLine("  {0} {1}", Host.labels[i], Host.labels[i + 1]);
		Console.WriteLine("Saved lifetime totals:");
		foreach (string key in new[] { "lanternsNumEver", "pointsNum", "pointsNumEver", "timePlayed" })
			Console.WriteLine("  {0} = {1}", key, PreviewLabs.PlayerPrefs.GetInt(key));
		Directory.Delete(folder, true);
	}
}
