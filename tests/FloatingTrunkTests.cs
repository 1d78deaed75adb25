/*
 * Drives a floating-trunk level with trigger messages and timed frames, checking when trunks
 * appear, how they hurt and push the player, and how blasted or stopped trunks leave. BuildTrunks
 * lays out a trunks prefab whose trunk carries FloatingTrunk, and an area whose
 * TrunksFloatingController points at that prefab, then puts the player in the area and sends it
 * OnTriggerEnter. Stay then keeps the player in the area by sending OnTriggerStay after every
 * frame, and Trunks and Trunk find spawned trunks by their tag.
 */
using UnityEngine;
using Xunit;

/// <summary>F11: floating trunks.</summary>
public class FloatingTrunkTests : ForestPlay
{
	GameObject area;

	/// <summary>
	/// The trunk is kinematic, with a trigger box and a sound that plays on awake. The area sits at
	/// x 10 and the player at z 6, and the first test expects the trunk to line up at (10, 0, 6),
	/// the area's x and the player's z.
	/// </summary>
	void BuildTrunks(int level)
	{
		Build(level, () =>
		{
			Obj("holder", "floatingTrunksHolder");
			GameObject trunks = Host.Prefab("trunks"), pivot = Obj("pivot", parent: trunks);
			GameObject trunk = Obj("trunk", "trunk", pivot);
			trunk.AddComponent<Animator>();
			AudioSource sound = trunk.AddComponent<AudioSource>();
			sound.clip = Host.Clip(1f);
			sound.playOnAwake = true;
			trunk.AddComponent<Renderer>();
			trunk.AddComponent<Rigidbody>().isKinematic = true;
			trunk.AddComponent<BoxCollider>().isTrigger = true;
			FloatingTrunk script = trunk.AddComponent<FloatingTrunk>();
			script.myPivot = pivot;
			script.myGM = trunks;
			area = Obj("trunksArea");
			area.transform.position = new Vector3(10, 0, 0);
			area.AddComponent<AudioSource>().clip = Host.Clip(1f);
			area.AddComponent<TrunksFloatingController>().trunkGM = trunks;
		});
		player.transform.position = new Vector3(12, 0, 6);
		area.SendMessage("OnTriggerEnter", playerCollider);
	}

	void Stay(float seconds)
	{
		// The 1e-4 margin keeps float drift in t from adding one frame more than seconds asks for.
		// Each pass steps one frame, then reports the player still inside the area.
		for (float t = 0f; t < seconds - 1e-4f; t += Host.frameTime)
		{
			Host.Step();
			area.SendMessage("OnTriggerStay", playerCollider);
		}
	}

	static int Trunks { get { return GameObject.FindGameObjectsWithTag("trunk").Length; } }

	static GameObject Trunk { get { return GameObject.FindGameObjectWithTag("trunk"); } }

	[Fact]
	public void TrunkComesHiddenThenLinesUpHurtsAndPushes()
	{
		// At level 1 there is no trunk by 0.9 s, one by 1.1 s with its renderer still off, and a
		// second later it is shown at (10, 0, 6).
		BuildTrunks(1);
		Stay(0.9f);
		Assert.Equal(0, Trunks);
		Stay(0.2f);
		GameObject trunk = Trunk;
		Assert.False(trunk.renderer.enabled);
		Host.Run(1f);
		Assert.True(trunk.renderer.enabled);
		Assert.True(trunk.transform.position == new Vector3(10, 0, 6));

		// A stay on the trunk itself must push the body toward +x within 0.3 s, and Kills from the
		// base class is then expected false for 96 and true for 1.
		trunk.SendMessage("OnTriggerStay", playerCollider);
		Host.Run(0.3f);
		Assert.True(body.rigidbody.velocity.x > 0f);
		Assert.False(Kills(96f));
		Assert.True(Kills(1f));
	}

	[Fact]
	public void TrunksComeAtDifficultyRateNotCountingPause()
	{
		// At level 2 the first trunk is out by 1.1 s and the second comes between 4.9 s and 5.2 s.
		// After a 2 s pause the third still needs between 3.7 s and 4.1 s of unpaused stay, so
		// paused time does not count toward the next trunk.
		BuildTrunks(2);
		Stay(1.1f);
		Assert.Equal(1, Trunks);
		Stay(3.8f);
		Assert.Equal(1, Trunks);
		Stay(0.3f);
		Assert.Equal(2, Trunks);
		Host.PressKey(KeyCode.Escape);
		Stay(2f);
		Host.PressKey(KeyCode.Escape);
		Stay(3.7f);
		Assert.Equal(2, Trunks);
		Stay(0.4f);
		Assert.Equal(3, Trunks);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void BlastedTrunkFliesOffStoppedOneSinksAfter5s(bool blasted)
	{
		BuildTrunks(1);
		Stay(1.1f);
		Host.Run(1f);
		// The trunk's parent's parent is the spawned trunks group (trunk, then pivot, then group).
		// It is kept to check that the whole group is destroyed at the end.
		GameObject trunk = Trunk, trunks = trunk.transform.parent.parent.gameObject;
		// The shield either blasts the trunk through a stay or stops it through TrunkStopped.
		// Either way a later stay leaves the body still, and only a blasted trunk gets a negative
		// x velocity.
		trunk.SendMessage(blasted ? "OnTriggerStay" : "TrunkStopped", shield);
		trunk.SendMessage("OnTriggerStay", playerCollider);
		Assert.Equal(Vector3.zero, body.rigidbody.velocity);
		Assert.Equal(blasted, trunk.rigidbody.velocity.x < 0f);
		// A blasted trunk leaves height 0 within 0.9 s and is gone by 1.2 s. A stopped one stays
		// at height 0 until 4.9 s, then by 5.2 s has sunk less than 0.1. In both cases the group
		// is gone 0.5 s later.
		Host.Run(blasted ? 0.9f : 4.9f);
		Assert.Equal(blasted, trunk.transform.position.y != 0f);
		Host.Run(0.3f);
		Assert.True(blasted ? trunk == null : trunk.transform.position.y < 0f && trunk.transform.position.y > -0.1f);
		Host.Run(0.5f);
		Assert.True(trunks == null);
	}
}
