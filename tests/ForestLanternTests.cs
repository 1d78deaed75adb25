/*
 * Tests the goblin that carries a lantern, and the lantern pickups, on top of the ForestPlay
 * scene. BuildGoblin adds a goblin with an animator, a sound and GoblinRunForward, holding a lamp
 * in hand and the lantern prefab it drops. The tests then play its animation events by name
 * (ScreamAudio, LoseLamp, AccelerateSpeed) alongside trigger messages. The last test checks
 * lantern counts, points, difficulty, level unlocks and light recharge.
 */
using UnityEngine;
using Xunit;

/// <summary>F10: the goblin and the lanterns.</summary>
public class ForestLanternTests : ForestPlay
{
	GameObject goblin;
	GoblinRunForward runner;
	Animator anim;

	void BuildGoblin(int level)
	{
		Build(level, () =>
		{
			goblin = Obj("goblin");
			anim = goblin.AddComponent<Animator>();
			goblin.AddComponent<AudioSource>();
			runner = goblin.AddComponent<GoblinRunForward>();
			runner.screamSound = Host.Clip(1f);
			runner.lampInHand = Obj("lampInHand", parent: goblin);
			runner.lampGM = lanternPrefab;
		});
	}

	[Fact]
	public void BlastedGoblinDropsOneLanternAndSprints()
	{
		BuildGoblin(1);
		// A blast sets Hit and the scream clip. LoseLamp twice drops only one lantern and hides
		// the lamp in hand. The goblin runs at about five times speed at 2 s, and by 4.1 s it is
		// back to 1 with the lamp in hand. Picking up the dropped lantern shows a count of 1.
		Blast(goblin);
		Assert.True(anim.GetBool("Hit"));
		goblin.SendMessage("ScreamAudio");
		Assert.Same(runner.screamSound, goblin.audio.clip);
		goblin.SendMessage("LoseLamp");
		goblin.SendMessage("LoseLamp");
		GameObject[] dropped = GameObject.FindGameObjectsWithTag("lantern");
		Assert.Single(dropped);
		Assert.False(runner.lampInHand.activeSelf);
		Host.Run(2f);
		Assert.InRange(anim.speed, 4.9f, 5.1f);
		Host.Run(2.1f);
		Assert.Equal(1f, anim.speed);
		Assert.True(runner.lampInHand.activeSelf);

		Touch(dropped[0]);
		Assert.Equal("1", lamps.guiText.text);
	}

	[Fact]
	public void GoblinRunsInLightAndTurnsAtMarkers()
	{
		BuildGoblin(2);
		Collider light = Obj("light", "goblinRunTrigger", player).AddComponent<SphereCollider>();
		// At level 2, standing in a goblinRunTrigger light and AccelerateSpeed give Run at speed
		// 2.1, and leaving resets both. A turn marker at (0, 0, 1) facing 90° brings the goblin to
		// (1, 0, 1) facing 90° within 0.6 s.
		goblin.SendMessage("OnTriggerStay", light);
		goblin.SendMessage("AccelerateSpeed");
		Assert.True(anim.GetBool("Run"));
		Assert.Equal(2.1f, anim.speed, 4);
		goblin.SendMessage("OnTriggerExit", light);
		Assert.False(anim.GetBool("Run"));
		Assert.Equal(1f, anim.speed);

		GameObject marker = Obj("turn", "goblinTurnTrigger");
		marker.transform.position = new Vector3(0, 0, 1);
		marker.transform.rotation = Quaternion.Euler(0, 90, 0);
		goblin.SendMessage("OnTriggerEnter", marker.AddComponent<BoxCollider>());
		Host.Run(0.6f);
		Assert.True(goblin.transform.position == new Vector3(1, 0, 1));
		Assert.Equal(90f, goblin.transform.eulerAngles.y, 3);
	}

	[Theory]
	[InlineData(1, 1, 2, 1, 2, "Congratulations!\nThe normal level is unlocked!")]
	[InlineData(2, 2, 4, 4, 3, "Congratulations!\nThe hard level is unlocked!")]
	[InlineData(1, 2, 3, 1, 2, null)]
	public void LanternsCountScoreRechargeAndUnlockLevels(int level, int enabled, int lanterns, int difficulty, int enabledAfter, string message)
	{
		PreviewLabs.PlayerPrefs.SetInt("numLevelsEnabled", enabled);
		Build(level, () =>
		{
			GameObject eye = Host.Prefab("eye");
			eye.SetActive(false);
			eye.AddComponent<Animator>();
			EyePositionMove move = eye.AddComponent<EyePositionMove>();
			move.headPosition = eye.transform;
			move.tongueVenom = eye.AddComponent<SphereCollider>();
			lamp.eyesControl = Obj("eyes").AddComponent<EyesControl>();
			lamp.eyesControl.eyesGM = eye;
		});
		lamp.dischargeLight = true;
		Host.Run(12f);
		Assert.True(lamp.lampLight.range < 15f);
		for (int i = 0; i < lanterns; i++) Touch(Lantern());
		Assert.Equal(lanterns.ToString(), lamps.guiText.text);
		Assert.Equal((50 * lanterns).ToString(), points.guiText.text);
		Assert.Equal(difficulty, controls.GetGameDifficulty());
		Assert.Equal(message != null, alert.alertText.activeSelf);
		if (message != null) Assert.Equal(message, alert.alertText.guiText.text);
		Assert.Equal(message != null, Saved().Contains("numLevelsEnabled\t" + enabledAfter));
		Host.Run(3f);
		Assert.Equal(16f, lamp.lampLight.range);
	}
}
