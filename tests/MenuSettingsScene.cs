/*
 * Base class for the settings, play and stats menu tests. Build makes a small menu scene inside
 * one load: a MenuControls with a hidden pop-up background and back panel, a disabled play menu,
 * the fader, the soundtrack and a click sound. It then runs the test's own parts in the same load
 * and takes one step. Add places buttons in a row, Tap presses a button at its centre, Back sends
 * Escape, and Restart makes the store read its file again.
 */
using System;
using UnityEngine;
using Store = PreviewLabs.PlayerPrefs;

/// <summary>The menu scene's GameController (MenuControls), fader, soundtrack and click; tests add panels.</summary>
public abstract class MenuSettingsScene : Scene
{
	protected MenuControls menu;
	protected ScreenFadeInOut fader;
	protected Soundtrack soundtrack;
	protected AudioSource click;
	/// <summary>
	/// This counts Add calls, so each new button sits 100 px to the right of the last: 0..90, then
	/// 100..190, and so on.
	/// </summary>
	int slot;

	protected void Build(Action parts)
	{
		Host.Load(() =>
		{
			menu = Obj("GameController", "GameController").AddComponent<MenuControls>();
			menu.popUpBackground = Panel("popUpBackground");
			menu.backButton = Panel("back");
			menu.playMenu = Obj("menuPlay").AddComponent<TouchScrollControl>();
			menu.playMenu.enabled = false;
			fader = Obj("fader").AddComponent<ScreenFadeInOut>();
			soundtrack = Obj("soundtrack").AddComponent<Soundtrack>();
			soundtrack.audio.clip = Host.Clip(300f);
			GameObject c = Obj("click");
			c.AddComponent<ClickButtonSound>();
			c.AddComponent<VolumeSFXControl>();
			click = c.audio;
			click.clip = Host.Clip(0.01f);
			// The test's parts are built in the same load, so their Awake runs alongside the base
			// objects'.
			parts();
		});
		Host.Step();
	}

	protected static GameObject Panel(string name)
	{
		GameObject g = Obj(name);
		g.SetActive(false);
		return g;
	}

	protected T Add<T>(GameObject parent = null) where T : TouchTextureCTRL
	{
		// Buttons are 90 wide and spaced 100 apart, leaving a 10 px gap so a tap hits only one
		// button.
		GameObject g = Button(typeof(T).Name, new Rect(100 * slot++, 0, 90, 90));
		if (parent != null) g.transform.parent = parent.transform;
		return g.AddComponent<T>();
	}

	protected static GUIText Text(GameObject parent, string tag = "Untagged")
	{
		return Obj("text", tag, parent).AddComponent<GUIText>();
	}

	protected static void Tap(Component button)
	{
		Rect r = button.guiTexture.pixelInset;
		// For example, an inset of (200, 0, 90, 90) is tapped at (245, 45).
		Tap(r.x + r.width / 2, r.y + r.height / 2);
	}

	protected static void Back()
	{
		Host.PressKey(KeyCode.Escape);
		Host.Step();
	}

	/// <summary>A fresh run of the player: the store reads its file again.</summary>
	protected static void Restart()
	{
		string path = Application.persistentDataPath;
		Host.Reset();
		// A key is read while the path names the sibling folder path + "~", and then the path is
		// restored. This is how the store is made to read its file again on its next use.
		Application.persistentDataPath = path + "~";
		Store.GetInt("none");
		Application.persistentDataPath = path;
	}
}
