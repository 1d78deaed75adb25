using UnityEngine;
using Xunit;

/// <summary>F1: a round starts at the chosen level's difficulty, fading the screen and music in.</summary>
public class ForestRoundTests : ForestScene
{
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

		Host.Run(3f);
		Assert.Equal(ScreenFadeInOut.StateFading.None, fade.stateFading);
		Assert.False(fade.guiTexture.enabled);
		Assert.Equal(0.6f, soundtrack.audio.volume);
	}
}
