/*
 * Drives the photo flow of the share menu. Build makes the left menu, the share menu with a photo
 * button, and a countdown with hidden yes and no buttons, then shows the share menu and waits
 * until it is fully shown. TakePhoto runs through the hint, the countdown, the flash and the share
 * question, checking the labels, the menu positions and the single saved JPEG. AnswerAndClose taps
 * yes or no and waits for the menus to return. Waits use wall time, because the JPEG is encoded on
 * another thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using SkiaSharp;
using UnityEngine;
using Xunit;
using States = ScreenshotCountDown.CountDownStates;

/// <summary>M12: the Share menu's photo button, countdown, JPEG and share question.</summary>
public class PhotoTests : Scene
{
	/// <summary>
	/// Collects every label drawn during Until, because the countdown labels each show for only a
	/// few frames.
	/// </summary>
	readonly HashSet<string> seen = new HashSet<string>();
	TouchScrollControlMenuLeft left;
	TouchScrollControl right;
	ScreenshotCountDown countDown;

	// The encoder's thread takes wall time, not frames.
	void Until(Func<bool> done)
	{
		// The wait gives up after 60 s of wall time. The assert after the loop then fails if the
		// condition was never met.
		for (var clock = Stopwatch.StartNew(); !done() && clock.Elapsed.TotalSeconds < 60;)
		{
			Host.Step();
			seen.UnionWith(Host.labels);
		}
		Assert.True(done());
	}

	void Build()
	{
		MenuControls menus = null;
		Host.Load(() =>
		{
			// The countdown updates before the photo button, so the releasing touch does not start it.
			GameObject cd = Button("countdown", new Rect());
			cd.AddComponent<AudioSource>().clip = Host.Clip(0.5f);
			countDown = cd.AddComponent<ScreenshotCountDown>();
			(countDown.buttonYes = Button("yes", new Rect(300, 100, 200, 100))).AddComponent<ShareButtonYes>();
			(countDown.buttonNo = Button("no", new Rect(700, 100, 200, 100))).AddComponent<ShareButtonNo>();
			// The yes and no buttons stay hidden until the share question appears.
			countDown.buttonYes.SetActive(false);
			countDown.buttonNo.SetActive(false);

			GameObject l = Obj("left menu");
			l.transform.localPosition = new Vector3(0, 1, 0);
			left = l.AddComponent<TouchScrollControlMenuLeft>();
			// One zero-size button serves as both pull markers for both menus.
			left.topPullScrollGM = left.bottomPullScrollGM = Button("pull marker", new Rect());
			left.menuLeftScroll = Obj("left items", parent: l);

			GameObject r = Obj("share menu");
			right = r.AddComponent<TouchScrollControl>();
			right.topPullScrollGM = right.bottomPullScrollGM = left.topPullScrollGM;
			right.menuRightPullScroll = Obj("share items", parent: r);
			GameObject photo = Button("photo", new Rect(-200, -300, 160, 100));
			photo.transform.parent = right.menuRightPullScroll.transform;
			photo.AddComponent<ShareButtonPhoto>().countDown = cd;

			menus = Obj("menus", "GameController").AddComponent<MenuControls>();
			menus.shareMenu = right;
		});
		Host.Step();
		menus.ShowRightMenu(MenuControls.MenusRight.Share);
		Until(() => right.menuState == TouchScrollControl.MenuStates.Showed);
	}

	// Up to the share question; returns the saved file.
	string TakePhoto(bool folderBlocked = false)
	{
		// The tap position follows the screen size, so it reaches the photo button at both screen
		// sizes used here.
		Tap(Screen.width - 130, Screen.height - 250);
		Host.Step();
		Assert.Contains("Touch the screen\nplace the camera around your Makura!", Host.labels);

		// No Ended touch follows, so this single touch starts the countdown.
		Host.SetTouches(Finger(640, 400, TouchPhase.Began));
		Until(() => countDown.countDownState == States.FlashFading);
		Assert.Equal(Color.white, countDown.guiTexture.color);
		Assert.True(countDown.audio.isPlaying);

		Until(() => countDown.countDownState == States.ShareQuestion);
		// One more step lets the question's label be drawn into Host.labels.
		Host.Step();
		Assert.Contains(folderBlocked ? "There has been a problem!\nWould you like to try to open the photo now?"
			: "Photo taken!\nWould you like to open and share it now?", Host.labels);
		Assert.Subset(seen, new HashSet<string> { "go...", "3", "2", "1", "...processing..." });
		Assert.True(left.transform.localPosition.x <= -0.35f);
		Assert.Equal(TouchScrollControl.MenuStates.Slided, right.menuState);

		// When the folder is blocked, combining with "" searches the data folder itself. Single
		// requires exactly one JPEG there.
		string file = Assert.Single(Directory.GetFiles(Path.Combine(Application.persistentDataPath, folderBlocked ? "" : "Makura"), "*.jpg"));
		// The name must be four digits, then two, two and six digits separated by dashes, followed
		// by .jpg.
		Assert.Matches(@"^\d{4}-\d\d-\d\d-\d{6}\.jpg$", Path.GetFileName(file));
		using (SKBitmap jpeg = SKBitmap.Decode(file))
			Assert.Equal((1280, 800), (jpeg.Width, jpeg.Height));
		return file;
	}

	void AnswerAndClose(float x)
	{
		// The yes button is tapped at x 400, inside 300..500, and the no button at x 800, inside
		// 700..900. The y of 150 lies inside 100..200 for both.
		Tap(x, 150);
		Until(() => !countDown.enabled && left.transform.localPosition.x == 0f
			&& right.menuState == TouchScrollControl.MenuStates.Showed);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void YesSharesTheJpegAndTheMenusSlideBack(bool folderBlocked)
	{
		// A file named Makura takes the folder's name, so the photo is saved in the data folder
		// instead.
		if (folderBlocked) File.WriteAllText(Path.Combine(Application.persistentDataPath, "Makura"), "");
		Build();
		string file = TakePhoto(folderBlocked);
		AnswerAndClose(400);

		AndroidJavaObject intent = Host.lastActivity;
		Assert.Equal("android.intent.action.SEND", intent.values["action"]);
		Assert.Equal("image/jpeg", intent.values["type"]);
		Assert.Equal("file://" + file, ((AndroidJavaObject)intent.values["android.intent.extra.STREAM"]).values["uri"]);
	}

	[Fact]
	public void NoStartsNoIntentAndAWideScreenIsScaledTo1280()
	{
		// 1920×1200 has the same 16:10 shape as 1280×800, so the JPEG is scaled down by 1.5.
		Screen.width = 1920;
		Screen.height = 1200;
		Build();
		TakePhoto();
		AnswerAndClose(800);
		Assert.Null(Host.lastActivity);
	}
}
