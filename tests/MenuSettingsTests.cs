/*
 * Tests three settings pop-ups built on the shared menu scene: the sounds panel, the joypad
 * checkbox and the player-name editor. Each opener builds the scene with its own parts and taps
 * its opening button. Each test then changes a value, presses Back, restarts, and checks what the
 * store reads back or what a freshly built panel shows.
 */
using UnityEngine;
using Xunit;
using Store = PreviewLabs.PlayerPrefs;

/// <summary>M8 sound settings, M9 joypad setting, M10 player name.</summary>
public class MenuSettingsTests : MenuSettingsScene
{
	GUIText sfxText, musicText;
	ButtonPauseSFXIncrease sfxUp;
	ButtonPauseSFXDecrease sfxDown;
	ButtonPauseMusicIncrease musicUp;
	ButtonPauseMusicDecrease musicDown;

	void OpenSounds()
	{
		// This is set inside the Build lambda, which runs during the load, so it is only filled
		// once Build returns.
		SettingsSounds open = null;
		Build(() =>
		{
			open = Add<SettingsSounds>();
			GameObject panel = menu.controlsSounds = Panel("sounds");
			sfxText = Text(panel);
			musicText = Text(panel);
			sfxUp = Add<ButtonPauseSFXIncrease>(panel);
			sfxDown = Add<ButtonPauseSFXDecrease>(panel);
			musicUp = Add<ButtonPauseMusicIncrease>(panel);
			musicDown = Add<ButtonPauseMusicDecrease>(panel);
			// The up and down buttons share one control on the text's object, so both change the
			// same value and label.
			sfxUp.soundFXControl = sfxDown.soundFXControl = sfxText.gameObject.AddComponent<SoundFXControl>();
			musicUp.soundMusicControl = musicDown.soundMusicControl = musicText.gameObject.AddComponent<SoundMusicControl>();
			musicUp.soundMusicControl.soundtrackScript = soundtrack;
		});
		Tap(open);
	}

	/// <summary>Held for the given number of physics steps, then released.</summary>
	static void Hold(TouchTextureCTRL button, int steps)
	{
		Rect r = button.guiTexture.pixelInset;
		// The loop makes steps + 1 frames: Began, then Stationary frames, then Ended on the last.
		// Steps 3 gives Began, Stationary, Stationary, Ended, and steps 1 gives just Began then
		// Ended. Steps 0 gives only Began, because i == 0 is checked first.
		for (int i = 0; i <= steps; i++)
		{
			// The touch is 1 px inside the inset's corner, so it falls within the button.
			Host.SetTouches(Finger(r.x + 1, r.y + 1, i == 0 ? TouchPhase.Began : i == steps ? TouchPhase.Ended : TouchPhase.Stationary));
			Host.Step();
		}
	}

	[Fact]
	public void HeldButtonsChangeTheVolumesWhichBackSaves()
	{
		OpenSounds();
		Hold(sfxUp, 3);
		Assert.Equal("SFX= 100", sfxText.text);
		Hold(sfxDown, 5);
		Assert.Equal("SFX= 95", sfxText.text);
		// The click's volume is the shown value divided by 100, compared to 4 decimals.
		Assert.Equal(0.95f, click.volume, 4);
		Assert.True(click.isPlaying);
		Hold(musicUp, 5);
		Assert.Equal("Music= 65", musicText.text);
		Assert.Equal(0.65f, soundtrack.audio.volume, 4);
		// Back comes before Restart, so the saved values below are the ones Back stored.
		Back();
		Restart();
		Assert.Equal(0.95f, Store.GetFloat("sfxVolume"), 4);
		Assert.Equal(0.65f, Store.GetFloat("soundtrackVolume"), 4);
	}

	[Fact]
	public void VolumeZeroSilencesClickAndSoundtrack()
	{
		// Both volumes start low: 0.02, which the panel shows as 2.
		Store.SetFloat("sfxVolume", 0.02f);
		Store.SetFloat("soundtrackVolume", 0.02f);
		OpenSounds();
		Hold(sfxDown, 4);
		Assert.Equal("SFX= 0", sfxText.text);
		Assert.False(click.isPlaying);
		Hold(musicDown, 4);
		Assert.Equal("Music= 0", musicText.text);
		Assert.False(soundtrack.audio.isPlaying);
		// A two-frame hold is enough to raise the music from 0 and start the soundtrack playing
		// again.
		Hold(musicUp, 1);
		Assert.True(soundtrack.audio.isPlaying);
	}

	/// <summary>
	/// This is called twice in one test. The second call, after Restart, builds a new scene that
	/// reads the saved choice.
	/// </summary>
	CheckerJoypad OpenJoypad()
	{
		SettingsJoypad open = null;
		CheckerJoypad box = null;
		Build(() =>
		{
			open = Add<SettingsJoypad>();
			menu.controlsJoypad = Panel("joypad");
			box = Add<CheckerJoypad>(menu.controlsJoypad);
		});
		Tap(open);
		return box;
	}

	SettingsUserNameControl OpenName()
	{
		SettingsNameButton open = null;
		Build(() =>
		{
			open = Add<SettingsNameButton>();
			menu.userNameControl = Panel("name");
			menu.userNameControl.AddComponent<SettingsUserNameControl>();
		});
		Tap(open);
		return menu.userNameControl.GetComponent<SettingsUserNameControl>();
	}

	[Fact]
	public void JoypadCheckboxFlipsAndIsShownAsSavedNextRun()
	{
		CheckerJoypad box = OpenJoypad();
		Assert.Equal("checked-off", box.guiTexture.texture.name);
		Tap(box);
		Assert.Equal("checked-on", box.guiTexture.texture.name);
		Back();
		Restart();
		Assert.Equal("checked-on", OpenJoypad().guiTexture.texture.name);
	}

	[Fact]
	public void PlayerNameIsEditedUpTo15CharactersAndShownNextRun()
	{
		SettingsUserNameControl name = OpenName();
		Assert.Equal("Default User", name.userName);
		// Four backspaces remove "User" from "Default User", and "Player" makes "Default Player",
		// which is 14 characters.
		Host.Type("\b\b\b\bPlayer");
		Host.Step();
		Host.Type("XY");
		Host.Step();
		// Only the X fits into the 15-character limit, so the Y is dropped.
		Assert.Equal("Default PlayerX", name.userName);
		Back();
		Restart();
		Assert.Equal("Default PlayerX", OpenName().userName);
	}
}
