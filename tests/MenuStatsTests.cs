/*
 * Builds a stats panel with one title text and one description text, plus a StatsButton for each
 * StatName from SpikyPlant through Infos, all writing to those two texts. The tests save counts or
 * the time and points, tap buttons, and check the texts they show.
 */
using UnityEngine;
using Xunit;
using Store = PreviewLabs.PlayerPrefs;
using Stat = StatsButton.StatName;

/// <summary>M11: each stat button shows its title and its saved count; player info shows time and points.</summary>
public class MenuStatsTests : MenuSettingsScene
{
	GUIText title, description;
	/// <summary>
	/// The array is indexed by each button's StatName value.
	/// </summary>
	StatsButton[] buttons = new StatsButton[9];

	void BuildStats()
	{
		Build(() =>
		{
			menu.statsControls = Panel("stats");
			title = Text(menu.statsControls);
			description = Text(menu.statsControls);
			// The loop steps the enum with ++, so it covers every value between the two ends.
			for (Stat stat = Stat.SpikyPlant; stat <= Stat.Infos; stat++)
			{
				StatsButton b = buttons[(int)stat] = Add<StatsButton>();
				b.statName = stat;
				b.titleName = title;
				b.description = description;
			}
		});
	}

	[Fact]
	public void EachStatShowsItsTitleAndSavedCount()
	{
		string[] keys = { "spikyPlantsDestroyedEver", "carnPlantsBlueKilledEver", "carnPlantsRedKilledEver", "diamondFoundEver", "eyesKilledEver", "lanternsNumEver" };
		string[] titles = { "Spiky Plant", "Blue Carnivorous Plant", "Red Carnivorous Plant", "Diamond", "Evil Mole", "Lantern", "Treasure Chest" };
		// The six keys get the counts 1 through 6.
		for (int i = 0; i < keys.Length; i++) Store.SetInt(keys[i], i + 1);
		BuildStats();
		for (int i = 0; i < titles.Length; i++)
		{
			Tap(buttons[(int)Stat.SpikyPlant + i]);
			Assert.Equal(titles[i], title.text);
			// The seventh title, at i = 6, expects (6 + 1) % 7 = 0.
			Assert.EndsWith(":\n" + (i + 1) % 7, description.text); // treasures never saved: 0
			// Back closes the panel before the next stat is tapped.
			Back();
		}
	}

	[Fact]
	public void PlayerInfoShowsMinutesSecondsAndPoints()
	{
		Store.SetInt("timePlayed", 125);
		Store.SetInt("pointsNum", 730);
		BuildStats();
		Tap(buttons[(int)Stat.Infos]);
		Assert.Equal("Player Info", title.text);
		// 125 s is shown as 2:05, with the seconds padded to two digits.
		Assert.Equal("Played time:\n2:05\n\nPoints: 730", description.text);
	}
}
