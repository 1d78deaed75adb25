/*
 * Tests treasure chests in the forest scene: Treasure builds a rotated chest whose lid carries the
 * trigger, Blast opens it, and CoinPoints sums points over coin-tagged objects. The tests check
 * when coins appear, the saved counters and the one-time swirl unlock alert.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>F12: treasures.</summary>
public class TreasureTests : ForestPlay
{
	/// <summary>A chest; its lid holds the trigger and opens about its own x axis.</summary>
	static GameObject Treasure()
	{
		GameObject chest = Obj("chest");
		chest.transform.rotation = Quaternion.Euler(0, 30, 0);
		GameObject lid = Obj("lid", parent: chest);
		lid.AddComponent<BoxCollider>().isTrigger = true;
		lid.AddComponent<TreasureTrigger>().coinsPoint = Obj("coinsPoint", parent: chest).transform;
		return lid;
	}

	static int CoinPoints()
	{
		return GameObject.FindGameObjectsWithTag("coin").Sum(c => c.GetComponent<CoinTrigger>().points);
	}

	[Fact]
	public void BlastOpensTreasureCoinsComeOnceLidIsOpen()
	{
		// Tagging the prefab lets CoinPoints find the spawned coins; none exist at 0.6 s, and 60
		// points are expected after a further 1.2 s.
		Build(2, () => coinPrefab.tag = "coin");
		Blast(Treasure());
		Host.Run(0.6f);
		Assert.Equal(0, CoinPoints());
		Host.Run(1.2f);
		Assert.Equal(60, CoinPoints());
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("treasureOpenedEver"));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ThirdTreasureOfARoundUnlocksSwirlOnce(bool unlockedBefore)
	{
		PreviewLabs.PlayerPrefs.SetBool("first-blastenabled", unlockedBefore);
		Build(1);
		GameObject first = Treasure();
		// Blasting the same lid twice counts once, so the alert shows only on the third distinct
		// chest, and only if swirl was locked before.
		Blast(first);
		Blast(first);
		Blast(Treasure());
		Assert.False(alert.alertText.activeSelf);
		Blast(Treasure());
		Assert.Equal(!unlockedBefore, alert.alertText.activeSelf);
		if (!unlockedBefore) Assert.Equal("Swirl Blast Unlocked!\nSelect it from\nthe Gadgets section!", alert.alertText.guiText.text);
		Blast(Treasure());
		Assert.False(alert.alertNumbers.activeSelf);
		// The damage is expected to write the saved prefs, where four distinct chests give a
		// treasureOpenedEver count of 4.
		health.GetDamage(100f, false);
		Assert.Contains("first-blastenabled\tTrue", Saved());
		Assert.Contains("treasureOpenedEver\t4", Saved());
	}
}
