/*
 * Lifetime points start at 4950. A lantern and a coin each add 50, the Wave Blast unlock alert
 * appears at the coin, with 5050 lifetime points, and a second coin brings no new alert. The
 * unlock flag shows up in Saved() only after a 100-damage hit.
 */
using UnityEngine;
using Xunit;

/// <summary>F13: points.</summary>
public class PointsTests : ForestPlay
{
	[Fact]
	public void ScoreShowsAnd5000LifetimeUnlocksWaveOnce()
	{
		PreviewLabs.PlayerPrefs.SetInt("pointsNumEver", 4950);
		Build(1);
		Touch(Lantern());
		Assert.Equal("50", points.guiText.text);
		Assert.False(alert.alertText.activeSelf);

		Touch(coins.GetCoin(coins.transform, 50));
		Assert.Equal("100", points.guiText.text);
		Assert.True(alert.alertText.activeSelf);
		Assert.Equal("Wave Blast Unlocked!\nSelect it from\nthe Gadgets section!", alert.alertText.guiText.text);
		Assert.True(PreviewLabs.PlayerPrefs.GetBool("second-blastenabled"));
		// This second coin must not bring up the alert again.
		Touch(coins.GetCoin(coins.transform, 50));
		Assert.False(alert.alertNumbers.activeSelf);

		Assert.DoesNotContain("second-blastenabled", Saved());
		health.GetDamage(100f, false);
		Assert.Contains("second-blastenabled\tTrue", Saved());
	}
}
