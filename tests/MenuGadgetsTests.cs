/*
 * Tests the menu's gadgets screen and cheat codes through taps and typed text. BuildGadgets adds a
 * shot pop-up with three blast buttons and with buy and equip buttons that share it. It also adds
 * a cheat-code button and panel wired to the swirl and wave buttons. The tests check the pop-up
 * texts, and after Restart they check the values in the prefs store.
 */
using UnityEngine;
using Xunit;
using Store = PreviewLabs.PlayerPrefs;

/// <summary>M6 gadgets: the pop-up, buying and equipping; M7 cheat codes.</summary>
public class MenuGadgetsTests : MenuSettingsScene
{
	GadgetsShotsButton light, swirl, wave;
	GadgetShotsPopUp popUp;
	GadgetsShotsBuy buy;
	GadgetsShotsEquip equip;
	GadgetsCheatCodeButton cheatButton;
	GadgetsCheatCodeControl cheat;
	GUIText shownPoints;

	void BuildGadgets()
	{
		Build(() =>
		{
			menu.gadgetShots = Panel("gadget");
			popUp = menu.gadgetShots.AddComponent<GadgetShotsPopUp>();
			// Blast reads the popUp field, so the pop-up is created first; otherwise the buttons
			// would get null.
			light = Blast(GadgetsShotsButton.ShotButton.LightShot);
			swirl = Blast(GadgetsShotsButton.ShotButton.SwirlShot);
			wave = Blast(GadgetsShotsButton.ShotButton.WaveShot);
			popUp.shotNameTXT = Text(menu.gadgetShots);
			popUp.shotDescriptionTXT = Text(menu.gadgetShots);
			popUp.shotCostTXT = Text(menu.gadgetShots);
			popUp.buyMessageTXT = Text(menu.gadgetShots);
			buy = Add<GadgetsShotsBuy>(menu.gadgetShots);
			equip = Add<GadgetsShotsEquip>(menu.gadgetShots);
			buy.gadgetShotsPopUp = equip.gadgetShotsPopUp = popUp;
			popUp.buyButton = buy.gameObject;
			popUp.equipButton = equip.gameObject;

			cheatButton = Add<GadgetsCheatCodeButton>();
			menu.cheatCodeControl = Panel("cheat");
			cheat = Add<GadgetsCheatCodeControl>(menu.cheatCodeControl);
			cheat.resultText = Text(menu.cheatCodeControl);
			cheat.swirlButton = swirl;
			cheat.waveButton = wave;
			shownPoints = Text(null, "pointsCounter");
		});
	}

	GadgetsShotsButton Blast(GadgetsShotsButton.ShotButton kind)
	{
		GadgetsShotsButton b = Add<GadgetsShotsButton>();
		b.shotButton = kind;
		b.gadgetShotsPopUp = popUp;
		return b;
	}

	/// <summary>
	/// Opens the cheat panel, types the code and submits it by tapping the control.
	/// </summary>
	void Enter(string code)
	{
		Tap(cheatButton);
		Host.Type(code);
		Tap(cheat);
	}

	[Fact]
	public void UnlockedSwirlIsBoughtWithTwoClicksAndEquipped()
	{
		// first-blastenabled unlocks the swirl, and paying its 1500 cost out of 2000 points leaves
		// 500.
		Store.SetBool("first-blastenabled", true);
		Store.SetInt("pointsNum", 2000);
		BuildGadgets();
		Tap(swirl);
		Assert.Equal("Swirl Blast", popUp.shotNameTXT.text);
		Assert.Equal("Cost: 1500p", popUp.shotCostTXT.text);
		// The first buy tap only asks for confirmation; the second one buys and shows the equip
		// button.
		Tap(buy);
		Assert.Equal("Click again to buy the Gadget", popUp.buyMessageTXT.text);
		Tap(buy);
		Assert.True(equip.gameObject.activeSelf);
		Tap(equip);
		Assert.Equal("Gadget equipped", popUp.buyMessageTXT.text);
		Restart();
		Assert.Equal(500, Store.GetInt("pointsNum"));
		Assert.True(Store.GetBool("first-blastbought"));
		Assert.Equal("first-blast", Store.GetString("blastName"));
		// Equipping the swirl stores the first-blast name with a damage of 100 and a delay of 1.
		Assert.Equal(100f, Store.GetFloat("blastDamage"));
		Assert.Equal(1f, Store.GetFloat("blastDelay"));
	}

	[Fact]
	public void LightIsEquippedAndLockedSwirlShowsItsUnlockCondition()
	{
		BuildGadgets();
		// The light blast is equipped from the start, so both the buy and equip buttons stay
		// hidden.
		Tap(light);
		Assert.Equal("Light Blast", popUp.shotNameTXT.text);
		Assert.Equal("Gadget equipped", popUp.buyMessageTXT.text);
		Assert.False(buy.gameObject.activeSelf || equip.gameObject.activeSelf);
		Back();
		// Without first-blastenabled the swirl shows its unlock condition and no cost.
		Tap(swirl);
		Assert.EndsWith("To unlock this Gadget:\nOpen at least three treasures in one level.", popUp.shotDescriptionTXT.text);
		Assert.Equal("", popUp.shotCostTXT.text);
		Assert.False(buy.gameObject.activeSelf || equip.gameObject.activeSelf);
	}

	[Fact]
	public void BuyingWithTooFewPointsIsRefused()
	{
		Store.SetBool("first-blastenabled", true);
		// 1499 is one point short of the 1500 cost, and neither tap spends any points.
		Store.SetInt("pointsNum", 1499);
		BuildGadgets();
		Tap(swirl);
		Tap(buy);
		Assert.Equal("Sorry! Not enough points", popUp.buyMessageTXT.text);
		Tap(buy);
		Assert.Equal(1499, Store.GetInt("pointsNum"));
	}

	[Fact]
	public void GlowcodeGivesPointsLevelsAndBlastsOnce()
	{
		BuildGadgets();
		Tap(cheatButton);
		// Extra characters and backspaces are typed before submitting, and the textures below show
		// that the code is still accepted.
		Host.Type("glowcodeXYZ");
		Host.Step();
		Host.Type("\b\b");
		Tap(cheat);
		Assert.Equal("Shot Swirl", swirl.guiTexture.texture.name);
		Assert.Equal("Shot Wave", wave.guiTexture.texture.name);
		Back();
		// A second use of the same code is refused.
		Enter("glowcode");
		Assert.Equal("You have already used this code!", cheat.resultText.text);
		Restart();
		// The code's effects are 10000 points, 3 enabled levels and both blasts enabled.
		Assert.Equal(10000, Store.GetInt("pointsNum"));
		Assert.Equal(3, Store.GetInt("numLevelsEnabled"));
		Assert.True(Store.GetBool("first-blastenabled") && Store.GetBool("second-blastenabled"));
	}

	[Fact]
	public void FiveThousandCodeUpdatesTheShownPoints()
	{
		Store.SetInt("pointsNum", 300);
		BuildGadgets();
		// 300 + 5000 = 5300, which appears on the points counter at once and is also stored.
		Enter("glow-5k");
		Assert.Equal("5300", shownPoints.text);
		Restart();
		Assert.Equal(5300, Store.GetInt("pointsNum"));
	}

	[Fact]
	public void EmptyAndWrongCodes()
	{
		BuildGadgets();
		Enter("glow");
		Assert.Equal("Wrong!\nDon't try to cheat the Cheat Code! :-p", cheat.resultText.text);
		// Submitting again gives the empty-code message.
		Tap(cheat);
		Assert.Equal("Insert the code.", cheat.resultText.text);
	}
}
