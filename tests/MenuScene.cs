/*
 * Builds the whole menu scene for the tests that derive from it. Build creates every object inside
 * one Host.Load, stores them in the protected fields, and by default then runs 1.5 s so the
 * sliding items are in place. Those fields are empty until Build has run. TapItem, Drag and
 * Release send touches at screen positions that match the layout Build sets up.
 */
using System;
using UnityEngine;

/// <summary>
/// The menu scene as it holds its objects: the GameController with MenuControls, the left menu and
/// its seven sliding items, five right menus (1600 high), the pop-up panels (indexed by
/// MenuStates), the screen fade, the soundtrack and the camera.
/// </summary>
public abstract class MenuScene : Scene
{
	/// <summary>
	/// This array runs parallel to itemNames, so index i gives both the script and the name of item
	/// i. The first five names also name the five right menus.
	/// </summary>
	static readonly Type[] itemScripts = { typeof(MenuPlayButton), typeof(MenuGadgetsButton), typeof(MenuSettingsButton),
		typeof(MenuStatsButton), typeof(MenuShareButton), typeof(MenuCreditsButton), typeof(MenuExitButton) };
	static readonly string[] itemNames = { "play", "gadgets", "settings", "stats", "share", "credits", "exit" };

	protected MenuControls controls;
	protected TouchScrollControlMenuLeft left;
	protected readonly GameObject[] items = new GameObject[7];
	protected readonly TouchScrollControl[] right = new TouchScrollControl[5];
	/// <summary>
	/// Index 0 stays empty because the panels are filled from 1, so each index matches the
	/// MenuStates value of its panel.
	/// </summary>
	protected readonly GameObject[] panels = new GameObject[10];
	protected ScreenFadeInOut fade;
	protected AudioSource music;
	protected RotateCameraMenu cam;
	protected CreditsScript credits;

	/// <summary>
	/// The GUITexture's alpha is 0, so the marker is invisible but still has a screen rect.
	/// </summary>
	static GameObject Marker(string name, GameObject parent)
	{
		GameObject g = Obj(name, parent: parent);
		g.AddComponent<GUITexture>().color = new Color(0.5f, 0.5f, 0.5f, 0f);
		return g;
	}

	static GameObject Hidden(string name)
	{
		GameObject g = Obj(name);
		g.SetActive(false);
		return g;
	}

	/// <summary>Builds the scene; settle runs 1.5 s so the items have slid in.</summary>
	protected void Build(bool settle = true)
	{
		// Everything is created inside Load, so Awake runs for all the components only after the
		// whole scene exists.
		Host.Load(() =>
		{
			controls = Obj("gameController", "GameController").AddComponent<MenuControls>();
			GameObject menuLeft = Obj("menuLeft"), scroll = Obj("menuLeftScroll", parent: menuLeft);
			left = menuLeft.AddComponent<TouchScrollControlMenuLeft>();
			left.heightMenu = 1600;
			left.menuLeftScroll = scroll;
			left.topPullScrollGM = Marker("topPull", menuLeft);
			left.bottomPullScrollGM = Marker("bottomPull", menuLeft);
			for (int i = 0; i < 7; i++)
			{
				// Item i covers x 20..320, y 700-100i..780-100i while the left menu is at its top.
				items[i] = Button(itemNames[i] + "-gui", new Rect(20, -100 * (i + 1), 300, 80));
				items[i].tag = "mainMenuLeft";
				items[i].transform.parent = scroll.transform;
				items[i].AddComponent<SlidingInTexture>().slidingOption = SlidingInTexture.SlidingOption.In;
				// This uses the Type-based AddComponent, so each item gets the script at its own
				// index.
				items[i].AddComponent(itemScripts[i]);
			}
			menuLeft.transform.position = new Vector3(0, 1, 0);
			for (int i = 0; i < 5; i++)
			{
				// These names come from the first five item names, giving menus such as "menuplay"
				// through "menushare".
				GameObject menu = Obj("menu" + itemNames[i]);
				right[i] = menu.AddComponent<TouchScrollControl>();
				right[i].heightMenu = 1600;
				right[i].menuRightPullScroll = Obj("pullScroll", parent: menu);
				right[i].topPullScrollGM = Marker("topPull", menu);
				right[i].bottomPullScrollGM = Marker("bottomPull", menu);
			}
			// On the share menu: x 1040..1240, y 600..700 once shown.
			GameObject empty = Button("underConstruction-gui", new Rect(-240, -200, 200, 100));
			// The button goes under the share menu's scroll object, so it moves with that menu.
			empty.transform.parent = right[4].menuRightPullScroll.transform;
			empty.AddComponent<UnderConstructionButton>();
			// The five right menus are assigned in item order: play, gadgets, settings, stats and
			// share.
			controls.playMenu = right[0];
			controls.gadgetsMenu = right[1];
			controls.settingMenu = right[2];
			controls.statsMenu = right[3];
			controls.shareMenu = right[4];

			// Each panel is named after the MenuStates value of its index, and all of them start
			// hidden.
			for (int i = 1; i < 10; i++) panels[i] = Hidden(((MenuControls.MenuStates)i).ToString());
			credits = panels[1].AddComponent<CreditsScript>();
			credits.container.sizeBox = new Vector2(800, 600);
			// The inside is 200 taller than the box, so the credits text has room to scroll.
			credits.container.sizeBoxInside = new Vector2(800, 800);
			panels[8].AddComponent<SettingsUserNameControl>();
			controls.creditsText = panels[1];
			controls.controlsSounds = panels[2];
			controls.controlsJoypad = panels[3];
			controls.underConstruction = panels[4];
			controls.playGameLevels = panels[5];
			controls.gadgetShots = panels[6];
			controls.statsControls = panels[7];
			controls.userNameControl = panels[8];
			controls.cheatCodeControl = panels[9];
			controls.popUpBackground = Hidden("popUpBackground");
			// x 560..720, y 20..80.
			controls.backButton = Button("back-gui", new Rect(560, 20, 160, 60));
			controls.backButton.AddComponent<BackButtonPopUp>();
			// The back button starts hidden, like the pop-up panels.
			controls.backButton.SetActive(false);

			fade = Obj("screenFade").AddComponent<ScreenFadeInOut>();
			music = Obj("soundtrack").AddComponent<Soundtrack>().audio;
			music.clip = Host.Clip(60);
			music.loop = true;
			// The 60 s clip loops at volume 0, so the soundtrack can play without being heard.
			music.volume = 0;
			GameObject pivot = Obj("cameraRotation");
			cam = pivot.AddComponent<RotateCameraMenu>();
			cam.cameraView = Obj("cameraView", parent: pivot);
			cam.startCamera = Obj("startCamera").transform;
		});
		// Passing settle false leaves the items still sliding when the test starts.
		if (settle) Host.Run(1.5f);
	}

	/// <summary>
	/// The tap lands at the middle of item i while the left menu is at its top. For example, i = 0
	/// taps (100, 740), inside 700..780, and i = 6 taps (100, 140).
	/// </summary>
	protected static void TapItem(int i) { Tap(100, 740 - 100 * i); }

	/// <summary>A touch down at y0, then steps moves to y1, left down.</summary>
	protected static void Drag(float x, float y0, float y1, int steps)
	{
		Host.SetTouches(Finger(x, y0, TouchPhase.Began));
		Host.Step();
		// The moves are spaced evenly. For example, y0 100, y1 300 and steps 4 give moves at 150,
		// 200, 250 and 300. No Ended touch is sent, so the finger stays down until Release is
		// called.
		for (int i = 1; i <= steps; i++)
		{
			Host.SetTouches(Finger(x, y0 + (y1 - y0) * i / steps, TouchPhase.Moved));
			Host.Step();
		}
	}

	protected static void Release(float x, float y)
	{
		Host.SetTouches(Finger(x, y, TouchPhase.Ended));
		Host.Step();
	}
}
