/*
 * Builds a forest scene with an alert, ForestControls with its pause parts, a clock, a shot button
 * and a hidden pause menu, then runs it for 2.5 s. The test adds and destroys a second PauseMenu,
 * sends Back through ForestControls, and runs 2 s more. It then checks that the clock, the shot
 * button and the pause menu each reacted.
 */
using UnityEngine;
using Xunit;

/// <summary>U3: a posted notification reaches its observers' handlers by message.</summary>
public class NotificationTests : Scene
{
	ForestControls forest;
	TimeCounter clock;
	ButtonShot shot;
	PauseMenu pause;

	void Build()
	{
		Host.Load(() =>
		{
			PopUpAlert alert = Obj("alert", "popUpAlert").AddComponent<PopUpAlert>();
			// The chained assignment gives all four alert parts one shared object.
			alert.background = alert.backButton = alert.alertText = alert.alertNumbers = Obj("alert parts");
			forest = Obj("controls", "GameController").AddComponent<ForestControls>();
			forest.pauseButtonScript = Button("pause", new Rect(0, 700, 100, 100)).AddComponent<BackButton>();
			// All five pause-panel fields share one object.
			forest.backButton = forest.pauseBackground = forest.quitButton = forest.soundsButton
				= forest.joypadButton = Obj("pause panel");
			clock = Obj("clock").AddComponent<TimeCounter>();
			clock.minuteUnits = Obj("minutes").AddComponent<GUIText>();
			clock.secondUnits = Obj("seconds").AddComponent<GUIText>();
			shot = Button("shot", new Rect(1100, 100, 100, 100)).AddComponent<ButtonShot>();
			pause = Obj("pause menu").AddComponent<PauseMenu>();
			pause.buttons = new[] { Obj("resume"), Obj("quit") };
			pause.backGroundTexture = Obj("pause texture");
			// The pause buttons and texture start hidden, so their active state afterwards shows
			// that the pause menu handled the notification.
			foreach (GameObject g in pause.buttons) g.SetActive(false);
			pause.backGroundTexture.SetActive(false);
		});
		Host.Run(2.5f);
	}

	[Fact]
	public void BackWhilePlayingReachesClockShotButtonAndPauseMenuAndSkipsADestroyedObserver()
	{
		Build();
		// This PauseMenu is destroyed right after it is created. The step that follows lets the
		// destroy finish before Back is sent.
		Object.Destroy(Obj("old pause menu").AddComponent<PauseMenu>().gameObject);
		Host.Step();
		// Back is called directly instead of being tapped.
		forest.BackButtonPressed();
		Host.Run(2);

		Assert.Equal(2, clock.GetSeconds());
		Assert.Equal("02", clock.secondUnits.text);
		Assert.False(shot.clickEnabled);
		Assert.True(pause.buttons[0].activeSelf && pause.buttons[1].activeSelf && pause.backGroundTexture.activeSelf);
	}
}
