/*
 * Tests the menu's play panel. BuildPlay makes a forest button and a hidden panel holding three
 * difficulty buttons that share one prompt text, then taps the forest button, so each test starts
 * with the panel open. The first test picks the first level and checks, in order, the prompt, the
 * fade, the silenced soundtrack, the forest scene loading about a second later and the saved
 * difficulty after a restart. The second test taps the two locked levels and checks that only
 * their prompts change.
 */
using UnityEngine;
using Xunit;
using Store = PreviewLabs.PlayerPrefs;

/// <summary>M5: the forest button opens the difficulty picker; an open level is saved and loaded.</summary>
public class MenuPlayTests : MenuSettingsScene
{
	PlayForestButton forest;
	/// <summary>
	/// Filled by BuildPlay with difficulties 1, 2 and 3 at indexes 0, 1 and 2.
	/// </summary>
	PlayLoadGameLevel[] levels = new PlayLoadGameLevel[3];
	GUIText prompt;

	void BuildPlay()
	{
		Build(() =>
		{
			forest = Add<PlayForestButton>();
			menu.playGameLevels = Panel("levels");
			prompt = Text(menu.playGameLevels);
			for (int i = 0; i < 3; i++)
			{
				levels[i] = Add<PlayLoadGameLevel>(menu.playGameLevels);
				levels[i].difficultyLevel = i + 1;
				// All three levels write to the same prompt, so the last level tapped decides its
				// text.
				levels[i].levelTexts = prompt.gameObject;
			}
			for (int i = 0; i < 3; i++)
			{
				// The modulo wraps around, so each level points at the other two: level 0 gets 1
				// and 2, and level 2 gets 0 and 1.
				levels[i].levelOtherOne = levels[(i + 1) % 3].gameObject;
				levels[i].levelOtherTwo = levels[(i + 2) % 3].gameObject;
			}
		});
		Tap(forest);
	}

	[Fact]
	public void OpenLevelIsSavedFadesAndLoadsForestASecondLater()
	{
		BuildPlay();
		Assert.Equal("Choose the difficulty!", prompt.text);
		Host.Run(0.5f);
		Assert.True(soundtrack.audio.isPlaying);

		Tap(levels[0]);
		// The run stops just short of the load, so the single step at Host.Step shows the scene
		// switch happen on that frame.
		Host.Run(0.98f);
		Assert.False(forest.clickEnabled);
		Assert.False(menu.popUpBackground.activeSelf);
		Assert.Equal(ScreenFadeInOut.StateFading.Out, fader.stateFading);
		Assert.False(soundtrack.audio.isPlaying);
		// An empty name means no scene has been loaded yet in this host.
		Assert.Equal("", Application.loadedLevelName);
		Host.Step();
		Assert.Equal("forest", Application.loadedLevelName);
		// The store reads its file again, so the 1 read below must have been written to the file
		// and not only held in memory.
		Restart();
		Assert.Equal(1, Store.GetInt("LevelDifficultySelected"));
	}

	[Fact]
	public void LockedLevelsSayWhatUnlocksThem()
	{
		BuildPlay();
		Tap(levels[1]);
		Assert.Equal("Locked!\nSteal at least 2 lanters from\nthe goblin in the easy one!", prompt.text);
		Tap(levels[2]);
		Assert.Equal("Locked!\nSteal at least 4 lanters from\nthe goblin in the normal one!", prompt.text);
		// This is longer than the delay that loads the forest in the first test, so a load would
		// have shown by now.
		Host.Run(1.1f);
		Assert.Equal("", Application.loadedLevelName);
	}
}
