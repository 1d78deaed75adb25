/*
 * Checks the player's health: a die trigger that kills once and stops the controls, damage and a
 * diamond's healing, and a push that lasts a fixed time and survives a pause. Each test builds the
 * forest at level 1 through Build. The first test also adds a joypad, a blast generator with a
 * shot button, and a die trigger.
 */
using UnityEngine;
using Xunit;

/// <summary>F14: health, pushes and death.</summary>
public class HealthTests : ForestPlay
{
	[Fact]
	public void DieTriggerKillsOnceStopsControlsShowsResults()
	{
		GameObject dieTrigger = null;
		Build(1, () =>
		{
			GameObject pad = Button("joypad", new Rect(50, 50, 200, 200));
			pad.AddComponent<AudioSource>();
			JoyPadControl joypad = pad.AddComponent<JoyPadControl>();
			joypad.joystickTexture = Button("joystick", new Rect(110, 110, 80, 80)).guiTexture;
			joypad.webPad = Button("webPad", new Rect(50, 50, 200, 200)).guiTexture;
			joypad.cameraControl = Button("swipe", new Rect(600, 0, 680, 800)).AddComponent<CameraControl>();
			BlastsGenerator blasts = Obj("blasts").AddComponent<BlastsGenerator>();
			blasts.shootTrans = player.transform;
			blasts.shotLight = Host.Prefab("lightBlast");
			blasts.shotLight.tag = "lightBlast";
			Button("shot", new Rect(1100, 50, 150, 150)).AddComponent<ButtonShot>().blastsGenerator = blasts;
			dieTrigger = Obj("dieTrigger");
			dieTrigger.AddComponent<DieTrigger>();
		});
		Animator anim = player.GetComponent<Animator>();
		// The second pass runs after the death. The joystick no longer sets Speed and the die
		// sound does not start again, but one blast is still found and the saved points still read
		// 1.
		for (int round = 0; round < 2; round++)
		{
			Host.Run(1f);
			// The finger begins at x 250, the right edge of the 200 px joypad placed at x 50.
			Host.SetTouches(Finger(250, 150, TouchPhase.Began));
			Host.Step();
			Assert.Equal(round == 0, anim.GetFloat("Speed") > 0f);
			// (1150, 100) lies inside the shot button at (1100, 50, 150, 150).
			Tap(1150, 100);
			Assert.Single(GameObject.FindGameObjectsWithTag("lightBlast"));
			dieTrigger.SendMessage("OnTriggerEnter", playerCollider);
			Assert.Equal(round == 0, dieSound.isPlaying);
			Host.Step();
			Assert.Contains("Total:", Host.labels);
			Assert.Contains("pointsNum\t1\n", Saved());
		}
	}

	[Fact]
	public void DiamondHealsWithoutPassing100()
	{
		Build(1);
		// Health drops by 5 and the diamond heals it, but to no more than 100. A further 99.5 then
		// leaves 0.5, and the last 0.5 kills.
		health.GetDamage(5f, true);
		Assert.True(player.GetComponent<Animator>().GetBool("GetHurt"));
		Touch((GameObject)Object.Instantiate(diamondPrefab));
		Assert.False(Kills(99.5f));
		Assert.True(Kills(0.5f));
	}

	[Fact]
	public void PushMovesAwayFor02sAndPauseKeepsVelocity()
	{
		Build(1);
		// The push comes from a point at negative x, so the player must move toward positive x
		// with no movement along z.
		body.GetPushedFrom(new Vector3(-1, 5, 0));
		Host.Run(0.3f);
		Vector3 velocity = body.rigidbody.velocity;
		Assert.True(velocity.x > 0f);
		Assert.Equal(0f, velocity.z);
		Host.Run(0.2f);
		Assert.Equal(velocity, body.rigidbody.velocity);
		Host.PressKey(KeyCode.Escape);
		Host.Step();
		Vector3 position = player.transform.position;
		Host.Run(0.5f);
		// While paused the player stays put, and on resume it gets back the velocity it had
		// before.
		Assert.Equal(position, player.transform.position);
		Host.PressKey(KeyCode.Escape);
		Host.Step();
		Assert.Equal(velocity, body.rigidbody.velocity);
	}
}
