/*
 * Plays whole rounds of the forest level through its pause menu, results board, pop-up alerts and
 * clock. BuildRound adds to the shared forest build the pause buttons' scripts, a pausable log, a
 * river sound, a pause menu, and a results board whose restart and menu buttons carry half-second
 * click sounds. The tests drive the round with simulated time, key presses and taps at button
 * centres. They check which objects are active, what the labels show and what the prefs file
 * holds.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>A round: F1 start, F15 pause, F16 results, F17 alerts, F18 clock.</summary>
public class ForestRoundTests : ForestScene
{
	GameObject sfx, shown, restart, menu, board;
	Rigidbody log;

	static GameObject Off(GameObject g) { g.SetActive(false); return g; }

	/// <summary>
	/// Adds the script and places the texture in a 200 by 80 box starting at x 540, so a tap at
	/// (640, y + 40) hits its centre. That gives quit at 540, sounds at 440 and joypad at 140.
	/// </summary>
	static void Place<T>(GameObject g, float y) where T : Component
	{
		g.AddComponent<T>();
		g.guiTexture.pixelInset = new Rect(540, y, 200, 80);
	}

	static AudioSource Click(GameObject g)
	{
		AudioSource a = g.AddComponent<AudioSource>();
		a.clip = Host.Clip(0.5f);
		return a;
	}

	/// <summary>
	/// File.ReadAllText throws if the prefs file does not exist yet, so each test calls this only
	/// after a save.
	/// </summary>
	static string Saved()
	{
		return File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"));
	}

	/// <summary>The forest with the pause buttons' scripts, the results screen and a few pausable things.</summary>
	void BuildRound()
	{
		BuildForest(() =>
		{
			Place<ButtonPauseQuit>(quitButton, 500);
			Place<ButtonPauseSounds>(soundsButton, 400);
			Place<ButtonPauseJoypad>(joypadButton, 100);
			log = Obj("trunk").AddComponent<PausePhysic>().rigidbody;
			sfx = Obj("river");
			sfx.AddComponent<AudioSource>().clip = Host.Clip(60f);
			sfx.AddComponent<StopAudioOnPause>();
			PauseMenu pause = Obj("pauseMenu").AddComponent<PauseMenu>();
			pause.buttons = new[] { shown = Off(Obj("pauseTitle")) };
			pause.backGroundTexture = Off(Obj("pauseShade"));

			DashBoard d = Obj("dashBoard").AddComponent<DashBoard>();
			d.positionLabels = new PositionGUIText();
			d.positionResults = new PositionGUIText();
			d.backgroundGM = board = Off(Obj("boardBackground"));
			d.TextGM = Off(Obj("boardText"));
			// The two results buttons sit side by side at y 100, so taps at (440, 140) and (840,
			// 140) hit restart and menu.
			d.restartGM = restart = Off(Button("restart", new Rect(340, 100, 200, 80)));
			restart.AddComponent<DashBoardRestart>().clickSound = Click(restart);
			d.goMenuGM = menu = Off(Button("menu", new Rect(740, 100, 200, 80)));
			menu.AddComponent<DashBoardGoMenu>().clickSound = Click(menu);
		});
	}

	/// <summary>
	/// Steps one frame after the key press so that it is handled before the next assertion.
	/// </summary>
	static void Escape()
	{
		Host.PressKey(KeyCode.Escape);
		Host.Step();
	}

	/// <summary>
	/// The cases map the chosen level to the difficulty the controls report: 1 gives 0, 2 gives 2,
	/// 3 gives 4, and 0 gives 0.
	/// </summary>
	[Theory]
	[InlineData(1, 0)]
	[InlineData(2, 2)]
	[InlineData(3, 4)]
	[InlineData(0, 0)]
	public void RoundStartsAtLevelDifficultyAndFadesIn(int level, int difficulty)
	{
		PreviewLabs.PlayerPrefs.SetInt("LevelDifficultySelected", level);
		BuildForest();
		Assert.Equal(difficulty, controls.GetGameDifficulty());

		Host.Step();
		Assert.Equal(ScreenFadeInOut.StateFading.In, fade.stateFading);
		Assert.True(fade.guiTexture.color.a < 1f);
		Assert.True(soundtrack.audio.isPlaying);
		Assert.True(soundtrack.audio.volume > 0f);

		// After three seconds the fade is over, and the soundtrack has risen from its starting
		// volume of 0 to 0.6.
		Host.Run(3f);
		Assert.Equal(ScreenFadeInOut.StateFading.None, fade.stateFading);
		Assert.False(fade.guiTexture.enabled);
		Assert.Equal(0.6f, soundtrack.audio.volume);
	}

	[Fact]
	public void EscapePausesEverythingAndBackResumesIt()
	{
		BuildRound();
		// The moving log and the playing river give the pause motion and sound to freeze.
		log.velocity = Vector3.right;
		sfx.audio.Play();
		Host.Run(3f);
		Escape();
		Assert.True(pauseBackground.activeSelf && quitButton.activeSelf && soundsButton.activeSelf);
		Assert.True(joypadButton.activeSelf && backButton.activeSelf && shown.activeSelf);
		Assert.False(pauseButton.clickEnabled);
		Assert.False(sfx.audio.isPlaying);
		Animator anim = player.GetComponent<Animator>();
		Assert.Equal(0f, anim.speed);
		Vector3 at = log.transform.position;
		int seconds = time.GetSeconds();
		// (1210, 730) is the centre of the pause button at (1160, 680, 100, 100). While the round
		// is paused its clicks are disabled, so this tap must not resume.
		Tap(1210, 730);
		Host.Run(2f);
		Assert.True(pauseBackground.activeSelf);
		Assert.Equal(at, log.transform.position);
		Assert.Equal(seconds, time.GetSeconds());
		Assert.False(soundtrack.audio.isPlaying);

		// (70, 730) is the centre of the back button at (20, 680, 100, 100), and a back tap from
		// the pause menu resumes the round.
		Tap(70, 730);
		Assert.False(pauseBackground.activeSelf || quitButton.activeSelf || soundsButton.activeSelf);
		Assert.False(joypadButton.activeSelf || backButton.activeSelf || shown.activeSelf);
		Assert.True(pauseButton.clickEnabled);
		Assert.True(sfx.audio.isPlaying);
		Assert.Equal(1f, anim.speed);
		// The log gets back the velocity it had before the pause, and three seconds later it has
		// moved further along x.
		Assert.Equal(Vector3.right, log.velocity);
		Host.Run(3f);
		Assert.True(log.transform.position.x > at.x);
		Assert.True(time.GetSeconds() > seconds);
		Assert.Equal(0.6f, soundtrack.audio.volume);
	}

	[Fact]
	public void SoundAndJoypadPanelsOpenFromPauseAndBackSaves()
	{
		BuildRound();
		Host.Run(3f);
		Escape();
		Host.Run(1f);
		// (640, 440) is the sounds button's centre, and opening its panel hides the three pause
		// buttons.
		Tap(640, 440);
		Assert.True(soundsControls.activeSelf);
		Assert.False(soundsButton.activeSelf || quitButton.activeSelf || joypadButton.activeSelf);
		Host.Run(0.5f);
		Assert.True(soundtrack.audio.isPlaying && soundtrack.audio.volume > 0f);
		// Changes a pref by hand so the back tap has something new to write, and the test then
		// looks for its key in the file.
		PreviewLabs.PlayerPrefs.SetFloat("soundtrackVolume", 0.3f);
		Tap(70, 730);
		Assert.False(soundsControls.activeSelf);
		Assert.True(soundsButton.activeSelf && quitButton.activeSelf && joypadButton.activeSelf);
		Assert.Contains("soundtrackVolume", Saved());
		Host.Run(1f);
		Assert.False(soundtrack.audio.isPlaying);

		// (640, 140) is the joypad button's centre.
		Tap(640, 140);
		Assert.True(joypadControl.activeSelf);
		Assert.False(soundsButton.activeSelf || quitButton.activeSelf || joypadButton.activeSelf);
		PreviewLabs.PlayerPrefs.SetBool("freeJoypad", false);
		Tap(70, 730);
		Assert.False(joypadControl.activeSelf);
		Assert.True(soundsButton.activeSelf && quitButton.activeSelf && joypadButton.activeSelf);
		Assert.Contains("freeJoypad", Saved());
		// A second back tap, made from the pause menu itself, closes that menu.
		Tap(70, 730);
		Assert.False(pauseBackground.activeSelf || soundsButton.activeSelf);
	}

	[Fact]
	public void QuitShowsTheRoundResultsAndSavesLifetimeTotals()
	{
		// These lifetime totals get the round's results added: 3 + 1 lanterns = 4, 400 + 77 points
		// = 477, 1000 + 77 = 1077, and 100 + 7 bonus seconds = 107 seconds played.
		PreviewLabs.PlayerPrefs.SetInt("lanternsNumEver", 3);
		PreviewLabs.PlayerPrefs.SetInt("pointsNum", 400);
		PreviewLabs.PlayerPrefs.SetInt("pointsNumEver", 1000);
		PreviewLabs.PlayerPrefs.SetInt("timePlayed", 100);
		BuildRound();
		GameObject coin = (GameObject)Object.Instantiate(coinPrefab);
		coin.GetComponent<CoinTrigger>().points = 20;
		// Picks up a coin worth 20 and a lantern by sending the collision messages directly,
		// without physics.
		coin.SendMessage("OnCollisionEnter", new Collision(playerCollider));
		GameObject lantern = Obj("lantern");
		lantern.AddComponent<AudioSource>().clip = Host.Clip(1f);
		lantern.AddComponent<LampTrigger>().SendMessage("OnCollisionEnter", new Collision(playerCollider));
		Host.Run(7.5f);
		Escape();
		// (640, 540) is the quit button's centre; quitting closes the pause menu and opens the
		// results board.
		Tap(640, 540);
		Assert.True(board.activeSelf && restart.activeSelf && menu.activeSelf);
		Assert.False(pauseBackground.activeSelf || quitButton.activeSelf || backButton.activeSelf || shown.activeSelf);
		// The labels come in name and value pairs, and the total of 77 is the 70 points plus the 7
		// bonus.
		Assert.Equal(new[] { "Lanterns:", "1", "Points:", "70", "Bonus Time:", "7", "Total:", "77" }, Host.labels);
		string saved = Saved();
		Assert.Contains("lanternsNumEver\t4", saved);
		Assert.Contains("pointsNum\t477", saved);
		Assert.Contains("pointsNumEver\t1077", saved);
		Assert.Contains("timePlayed\t107", saved);
	}

	[Fact]
	public void DeathShowsTheResultsAndHidesTheAlertForGood()
	{
		BuildRound();
		// An alert is showing when the player dies. Death hides it, and four seconds later an
		// Escape opens neither the alert, its icon nor the pause menu.
		alert.ShowAlert("A");
		Host.Run(1f);
		health.GetDamage(100f, false);
		Host.Step();
		Assert.True(board.activeSelf && restart.activeSelf && menu.activeSelf);
		Assert.Contains("Total:", Host.labels);
		Assert.False(alert.alertText.activeSelf || alert.background.activeSelf);
		Host.Run(4f);
		Escape();
		Assert.False(alert.alertText.activeSelf || alert.notificationsIco.activeSelf || pauseBackground.activeSelf);
	}

	[Theory]
	[InlineData(440f, "forest")]
	[InlineData(840f, "menu")]
	public void ResultsButtonLoadsItsLevelOnceTheClickSoundEnds(float x, string level)
	{
		BuildRound();
		health.GetDamage(100f, false);
		Host.Step();
		// x is 440 for restart or 840 for menu. The level loads only after the 0.5 s click sound
		// ends, so nothing is loaded at 0.4 s and the named level is loaded at 0.6 s.
		Tap(x, 140);
		Host.Run(0.4f);
		Assert.Equal("", Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal(level, Application.loadedLevelName);
	}

	[Fact]
	public void StackedAlertsShowTheCountAndBackPopsThem()
	{
		BuildRound();
		alert.ShowAlert("A");
		// By 3.1 s the first alert has timed out, and the second alert shows its own text with a
		// count of two.
		Host.Run(3.1f);
		alert.ShowAlert("B");
		Assert.Equal("B", alert.alertText.guiText.text);
		Assert.True(alert.alertNumbers.activeSelf);
		Assert.Equal("(2)", alert.alertNumbers.guiText.text);
		// (640, 340) is the centre of the alert back button at (540, 300, 200, 80). Each tap pops
		// one alert, showing the previous text and hiding the count once only one is left.
		Tap(640, 340);
		Assert.Equal("A", alert.alertText.guiText.text);
		Assert.False(alert.alertNumbers.activeSelf);
		Assert.True(alert.background.activeSelf);
		Tap(640, 340);
		Assert.False(alert.alertText.activeSelf || alert.background.activeSelf || alert.backButton.activeSelf);
		// Once every alert has been popped, the notifications icon does not come back.
		Host.Run(4f);
		Assert.False(alert.notificationsIco.activeSelf);
	}

	[Fact]
	public void UnansweredAlertHidesAfterThreeSecondsAndTheIconReopensIt()
	{
		BuildRound();
		alert.ShowAlert("A");
		// Checks each side of the three-second limit: the alert is visible at 2.9 s and hidden at
		// 3.1 s.
		Host.Run(2.9f);
		Assert.True(alert.alertText.activeSelf);
		Host.Run(0.2f);
		Assert.False(alert.alertText.activeSelf || alert.background.activeSelf);
		Assert.True(alert.notificationsIco.activeSelf);
		// (60, 60) is the centre of the notifications icon at (20, 20, 80, 80).
		Tap(60, 60);
		Assert.True(alert.alertText.activeSelf && alert.background.activeSelf);
		Assert.False(alert.notificationsIco.activeSelf);
	}

	[Fact]
	public void PauseHidesTheAlertAndResumeBringsItBack()
	{
		BuildRound();
		alert.ShowAlert("A");
		Escape();
		Assert.False(alert.alertText.activeSelf || alert.background.activeSelf);
		// Five paused seconds pass, yet 2.5 s after resuming the alert is still up, so the paused
		// time is not counted toward the three seconds.
		Host.Run(5f);
		Escape();
		Assert.True(alert.alertText.activeSelf && alert.background.activeSelf);
		Host.Run(2.5f);
		Assert.True(alert.alertText.activeSelf);
	}

	[Fact]
	public void ClockShowsTwoDigitMinutesAndSeconds()
	{
		BuildRound();
		// 125.1 s is 2 min 5 s, and each is shown as two zero-padded digits.
		Host.Run(125.1f);
		Assert.Equal("02", time.minuteUnits.text);
		Assert.Equal("05", time.secondUnits.text);
	}
}
