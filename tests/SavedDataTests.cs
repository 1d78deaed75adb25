/*
 * Tests two things. First, a name confirmed with Back survives a restart, while a joypad choice
 * made afterwards without Back does not. Second, with difficulty 2 and a saved blast damage of
 * 100, a shield hit on the exposed core takes a plant from 40 health to -60 and starts its Die
 * animation.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>U4: flushed values are read by the next run, unflushed ones are not; F7's blast damage.</summary>
public class SavedDataTests : Scene
{
	MenuControls menus;
	GameObject checker;

	// A new run: the store, pointed elsewhere and back, reads its file again.
	static void Restart()
	{
		// The path is pointed at an "elsewhere" subfolder while a key is read, then restored, and
		// only then is the host reset.
		string folder = Application.persistentDataPath;
		Application.persistentDataPath = Path.Combine(folder, "elsewhere");
		PreviewLabs.PlayerPrefs.GetInt("any");
		Application.persistentDataPath = folder;
		Host.Reset();
	}

	void BuildMenu()
	{
		Host.Load(() =>
		{
			menus = Obj("menus", "GameController").AddComponent<MenuControls>();
			// The pop-up background and the back button share one object.
			menus.popUpBackground = menus.backButton = Obj("pop-up");
			menus.userNameControl = Obj("name");
			menus.userNameControl.AddComponent<SettingsUserNameControl>();
			menus.userNameControl.SetActive(false);
			menus.controlsJoypad = Obj("joypad");
			// The checkbox covers 600..680 by 300..380, and the test taps its centre at (640,
			// 340).
			checker = Button("free joypad", new Rect(600, 300, 80, 80));
			checker.transform.parent = menus.controlsJoypad.transform;
			checker.AddComponent<CheckerJoypad>();
			menus.controlsJoypad.SetActive(false);
		});
		Host.Step();
	}

	[Fact]
	public void NameSavedOnBackIsReadNextRunButTheUnflushedJoypadChoiceIsNot()
	{
		BuildMenu();
		menus.ShowPopUpBackground(MenuControls.MenuStates.UserName);
		// Twelve backspaces remove all of "Default User" before "Ann" is typed.
		Host.Type(new string('\b', 12) + "Ann");
		Host.Step();
		// Back confirms the name. The joypad pop-up opened after it is never closed with Back
		// before Restart.
		menus.BackButtonPressed();
		menus.ShowPopUpBackground(MenuControls.MenuStates.ControlsJoypad);
		Host.Step();
		Tap(640, 340);
		Assert.Equal("checked-on", checker.guiTexture.texture.name);

		Restart();
		BuildMenu();
		menus.ShowPopUpBackground(MenuControls.MenuStates.UserName);
		Assert.Equal("Ann", menus.userNameControl.GetComponent<SettingsUserNameControl>().userName);
		menus.ShowPopUpBackground(MenuControls.MenuStates.ControlsJoypad);
		Assert.Equal("checked-off", checker.guiTexture.texture.name);
	}

	[Fact]
	public void SavedSwirlKillsAFortyHealthPlantInOneHitOnTheExposedCore()
	{
		// These values are in the store before the load, so the scripts read them as they start.
		PreviewLabs.PlayerPrefs.SetInt("LevelDifficultySelected", 2);
		PreviewLabs.PlayerPrefs.SetFloat("blastDamage", 100f); // as EquipGadget saves Swirl
		Collider player = null, shield = null;
		GameObject plant = null, core = null;
		Host.Load(() =>
		{
			Obj("alert", "popUpAlert").AddComponent<PopUpAlert>();
			Obj("controls", "GameController").AddComponent<ForestControls>();
			Obj("coins", "coinsGenerator").AddComponent<CoinsGenerator>();
			player = Obj("makura", "makuraPlayer").AddComponent<SphereCollider>();
			shield = Obj("shield", "makuraShield").AddComponent<SphereCollider>();
			plant = Obj("plant");
			plant.AddComponent<Animator>();
			core = Obj("core", parent: plant);
			core.AddComponent<BoxCollider>().isTrigger = true;
			plant.AddComponent<CarnivorousPlantAttack>().damageScript = core.AddComponent<CarnivorousPlantDamage>();
			core.GetComponent<CarnivorousPlantDamage>().plantGM = plant;
		});
		Host.Step();
		CarnivorousPlantDamage damage = core.GetComponent<CarnivorousPlantDamage>();

		plant.SendMessage("OnTriggerEnter", player);
		core.SendMessage("OnTriggerEnter", shield);
		Assert.Equal(40f, damage.health);

		// Only after CoreExposed does the shield's hit land the full 100 damage.
		plant.SendMessage("CoreExposed");
		core.SendMessage("OnTriggerEnter", shield);
		// 40 - 100 = -60, so a single hit is enough.
		Assert.Equal(-60f, damage.health);
		Assert.True(plant.GetComponent<Animator>().GetBool("Die"));
	}
}
