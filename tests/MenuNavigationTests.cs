/*
 * Tests the main menu's navigation: left items that open one right menu at a time, drag scrolling
 * with pull markers and inertia, the spinning camera, pop-ups, credits, the fade-in and the exit
 * sequence. Each test builds the menu through MenuScene and drives it with taps, drags, key
 * presses and simulated time. It then checks menu states, positions, alphas and flags. The alias S
 * names the scroll menus' states: Showing and Hiding while moving, and Showed and Hidden once
 * done.
 */
using UnityEngine;
using Xunit;
using S = TouchScrollControl.MenuStates;

/// <summary>M1–M4, M13, M14: left menu, scrolling, camera, pop-ups, credits and exit.</summary>
public class MenuNavigationTests : MenuScene
{
	/// <summary>
	/// Reads a pull marker's texture alpha: 0 when hidden, and between 0.2 and 0.5 while pulling in
	/// these tests.
	/// </summary>
	static float Alpha(GameObject marker) { return marker.guiTexture.color.a; }

	[Fact]
	public void LeftButtonsShowOneRightMenuAtATime()
	{
		Build();
		for (int i = 0; i < 5; i++)
		{
			// Opening item i starts showing its menu and hiding the previous one, and 1.5 s
			// finishes both.
			TapItem(i);
			Assert.Equal(S.Showing, right[i].menuState);
			if (i > 0) Assert.Equal(S.Hiding, right[i - 1].menuState);
			Host.Run(1.5f);
			Assert.Equal(S.Showed, right[i].menuState);
			if (i > 0) Assert.Equal(S.Hidden, right[i - 1].menuState);
		}
		// Tapping the open item again hides its menu and leaves no right menu shown.
		TapItem(4);
		Assert.Equal(S.Hiding, right[4].menuState);
		Host.Run(1.5f);
		Assert.All(right, m => Assert.Equal(S.Hidden, m.menuState));
		Assert.Equal(MenuControls.MenusRight.Empty, controls.menuRightShowed);
	}

	[Fact]
	public void LeftItemsSlideUpFromBelowTheScreen()
	{
		Build(false);
		Host.Step();
		// The first item starts below the screen at −800 − 80 − 100 = −980 and reaches −100 after
		// 1.5 s.
		Assert.Equal(-800 - 80 - 100, items[0].guiTexture.pixelInset.y);
		Host.Run(0.1f);
		Assert.InRange(items[0].guiTexture.pixelInset.y, -970, -110);
		Host.Run(1.4f);
		Assert.Equal(-100, items[0].guiTexture.pixelInset.y);
	}

	[Fact]
	public void LeftMenuFollowsTheDragAndShowsTheBottomMarkerAtItsEnd()
	{
		Build();
		// A 400 px drag moves the left menu from 1 to 1.5. A 600 px drag stops it at 2, its end,
		// where the bottom marker shows.
		Drag(330, 100, 500, 1);
		Assert.Equal(1.5f, left.transform.position.y);
		Drag(330, 100, 700, 20);
		Assert.Equal(2f, left.transform.position.y);
		Assert.InRange(Alpha(left.bottomPullScrollGM), 0.2f, 0.5f);
		Release(330, 700);
		Host.Run(0.5f);
		Assert.Equal(0f, Alpha(left.bottomPullScrollGM));
	}

	[Fact]
	public void RightMenuEasesWithTopMarkerAndInertiaToItsEnd()
	{
		Build();
		TapItem(0);
		Host.Run(1f);
		TouchScrollControl menu = right[0];
		// Dragging the right menu past its top keeps it at 1 and shows the top marker instead.
		Drag(1100, 700, 100, 10);
		Assert.InRange(menu.transform.position.y, 0.999f, 1.001f);
		Assert.InRange(Alpha(menu.topPullScrollGM), 0.2f, 0.5f);
		Release(1100, 100);
		Host.Run(0.5f);
		Assert.Equal(0f, Alpha(menu.topPullScrollGM));

		// A short drag moves the menu a little, and after release inertia carries it to its end at
		// 2 within 3 s.
		Drag(1100, 100, 300, 1);
		Assert.InRange(menu.transform.position.y, 1.01f, 1.1f);
		Release(1100, 300);
		Host.Run(3f);
		Assert.InRange(menu.transform.position.y, 1.99f, 2f);

		// A drag at x 700 moves neither the right menu nor the left one.
		Drag(700, 700, 100, 5);
		Release(700, 100);
		Assert.InRange(menu.transform.position.y, 1.99f, 2f);
		Assert.Equal(1f, left.transform.position.y);

		// A short flick slows down and stops inside the range.
		Drag(1100, 300, 260, 1);
		Release(1100, 260);
		Host.Run(5f);
		Assert.InRange(menu.transform.position.y, 1.1f, 1.9f);
	}

	static void CameraDrag()
	{
		// One begin, five moves of (10, −100) and a release, all at (640, 300).
		Host.SetTouches(Finger(640, 300, TouchPhase.Began));
		Host.Step();
		for (int i = 0; i < 5; i++)
		{
			Host.SetTouches(new Touch { position = new Vector2(640, 300), deltaPosition = new Vector2(10, -100), phase = TouchPhase.Moved });
			Host.Step();
		}
		Release(640, 300);
	}

	[Fact]
	public void CameraSpinsByItselfAndADragTurnsAndTiltsIt()
	{
		Build();
		float yaw = cam.transform.eulerAngles.y;
		Host.Run(2f);
		// Two seconds of spin alone add about 10 degrees of yaw.
		Assert.InRange(cam.transform.eulerAngles.y - yaw, 9.9f, 10.1f);
		CameraDrag();
		Host.Run(3f);
		// 50 from the drag, 15.1 of spin after it.
		Assert.InRange(cam.transform.eulerAngles.y - yaw, 10 + 65.1f - 0.5f, 10 + 65.1f + 0.5f);
		// The drag also tilts the camera to about 35 degrees.
		Assert.InRange(cam.transform.eulerAngles.x, 34.9f, 35.01f);

		// Where the scene turns zoom on, spreading two fingers 100 px wider zooms halfway in.
		cam.enableZoom = true;
		(cam.zoomPosCamera = Obj("zoomIn").transform).localPosition = new Vector3(0, 0, 10);
		Host.SetTouches(Finger(500, 300, TouchPhase.Began), Finger(600, 300, TouchPhase.Began));
		Host.Step();
		Host.SetTouches(Finger(450, 300, TouchPhase.Moved), Finger(650, 300, TouchPhase.Moved));
		Host.Run(2f);
		// With a zoom of 0.5 the view sits at z 5, half of the target's 10.
		Assert.Equal(0.5f, cam.cameraPositionCTRL);
		Assert.InRange(cam.cameraView.transform.localPosition.z, 4.99f, 5f);
	}

	[Fact]
	public void CameraIgnoresTouchWhileAPopUpIsOpenAndKeepsSpinning()
	{
		Build();
		// With the stats pop-up open the drag is ignored, so only the spin turns the camera and
		// the tilt stays at 0.
		controls.ShowPopUpBackground(MenuControls.MenuStates.Stats);
		float yaw = cam.transform.eulerAngles.y;
		CameraDrag();
		Host.Run(1.86f);
		Assert.InRange(cam.transform.eulerAngles.y - yaw, 9.9f, 10.1f);
		Assert.Equal(0f, cam.transform.eulerAngles.x);
	}

	[Fact]
	public void EmptyPopUpDimsAndBlocksTheMenusUntilBack()
	{
		Build();
		TapItem(4);
		Host.Run(1f);
		Tap(1140, 650);
		Assert.True(controls.underConstruction.activeSelf && controls.popUpBackground.activeSelf && controls.backButton.activeSelf);
		// While the pop-up is open, a left tap and a drag change nothing: the Share menu stays at
		// 1 and the screen stays dimmed to about 0.31.
		TapItem(0);
		Drag(1100, 100, 500, 1);
		Release(1100, 500);
		Assert.Equal(MenuControls.MenusRight.Share, controls.menuRightShowed);
		Host.Run(1f);
		Assert.InRange(right[4].transform.position.y, 0.999f, 1.001f);
		Assert.Equal(ScreenFadeInOut.StateFading.None, fade.stateFading);
		Assert.InRange(fade.guiTexture.color.a, 0.3f, 0.32f);

		// The back tap at (640, 50) closes the pop-up and starts the fade back in, after which
		// left taps work again.
		Tap(640, 50);
		Assert.False(controls.underConstruction.activeSelf || controls.popUpBackground.activeSelf || controls.backButton.activeSelf);
		Assert.Equal(ScreenFadeInOut.StateFading.In, fade.stateFading);
		TapItem(0);
		Assert.Equal(S.Showing, right[0].menuState);
	}

	[Fact]
	public void EveryPopUpShowsItsPanelAndEscapeClosesIt()
	{
		Build();
		for (int i = 1; i < 10; i++)
		{
			// Casts 1 to 9 to pop-up states; panels holds each state's panel at the same index.
			controls.ShowPopUpBackground((MenuControls.MenuStates)i);
			Assert.True(panels[i].activeSelf && controls.popUpBackground.activeSelf && controls.backButton.activeSelf);
			Host.PressKey(KeyCode.Escape);
			Host.Step();
			Assert.False(panels[i].activeSelf || controls.popUpBackground.activeSelf || controls.backButton.activeSelf);
		}
	}

	[Fact]
	public void SceneStartFadesTheScreenAndTheSoundtrackIn()
	{
		Build(false);
		Host.Step();
		// One frame in, the fade is nearly opaque and the music is just above silent; 3 s later
		// the fade is off and the music is at 0.6.
		Assert.InRange(fade.guiTexture.color.a, 0.9f, 0.99f);
		Assert.InRange(music.volume, 0.001f, 0.1f);
		Assert.True(music.isPlaying);
		Host.Run(3f);
		Assert.False(fade.guiTexture.enabled);
		Assert.Equal(0.6f, music.volume);
	}

	[Fact]
	public void CreditsScrollFromTheTopLoopAndFollowADrag()
	{
		Build();
		TapItem(5);
		Assert.True(controls.creditsText.activeSelf);
		Host.Run(1f);
		// One second of scrolling reaches 100, and the 10 px drag adds 10 more.
		Assert.Equal(100f, credits.scrollPosition.y, 3);
		Drag(640, 300, 310, 1);
		Release(640, 310);
		Assert.Equal(110f, credits.scrollPosition.y, 3);
		// The end is 800 - 600 - 1: 45 frames reach it and go back to the top, 5 go on.
		Host.Run(1f);
		Assert.Equal(10f, credits.scrollPosition.y, 3);
		Tap(640, 50);
		TapItem(5);
		// Closing and reopening the credits starts them from the top again.
		Assert.Equal(0f, credits.scrollPosition.y);
	}

	[Fact]
	public void ExitSlidesTheItemsOutThenFadesAndQuits()
	{
		Build();
		TapItem(0);
		// Exit hides the open right menu, and a later item tap opens nothing.
		TapItem(6);
		Assert.Equal(S.Hiding, right[0].menuState);
		TapItem(1);
		Assert.Equal(S.Hidden, right[1].menuState);
		for (int i = 0; i < 7; i++)
			Assert.Equal(new[] { 0.8f, 0.7f, 0.6f, 0.5f, 0.4f, 0.3f, 0.2f }[i], items[i].GetComponent<SlidingInTexture>().delay);
		Host.Run(0.94f);
		// The fade out starts on the frame after 0.94 s, and quit is called on the frame after a
		// further 0.98 s, by which time the music has stopped.
		Assert.NotEqual(ScreenFadeInOut.StateFading.Out, fade.stateFading);
		Host.Step();
		Assert.Equal(ScreenFadeInOut.StateFading.Out, fade.stateFading);
		Host.Run(0.98f);
		Assert.False(Host.quitCalled);
		Assert.False(music.isPlaying);
		Host.Step();
		Assert.True(Host.quitCalled);
		Host.Run(0.3f);
		// Each item ends 100 px below the one before, from −1080 for item 0 to −1680 for item 6.
		for (int i = 0; i < 7; i++) Assert.Equal(-800 - 80 - 100 * (i + 1) - 100, items[i].guiTexture.pixelInset.y);
	}
}
