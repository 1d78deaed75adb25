/*
 * Exercises forest pickups and hazards in one shared scene: coins and diamonds, carnivorous and
 * spiky plants, direction signs and a still trunk, and the eyes that come as the light fades.
 * Build stores the difficulty in preferences before BuildForest, then wires prefabs onto a
 * GroundGenerator and onto the lamp's EyesControl. It keeps the tile, the blast collider and the
 * still trunk in fields. Tests call the generators, send trigger or collision messages by name,
 * and advance time with Host.Run or Host.Step. Health is read through reflection, and lasting
 * counts are read back from preferences.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Prefs = PreviewLabs.PlayerPrefs;

/// <summary>F6–F9: coins and diamonds, carnivorous and spiky plants, signs and still trunks, darkness and eyes.</summary>
public class ForestCreatureTests : ForestScene
{
	GroundGenerator ground;
	Transform tile;
	GameObject trunk;
	Collider shield;
	readonly Material blue = new Material();

	/// <summary>
	/// The level is stored before BuildForest runs. The blast sphere sits at z 1 and the still
	/// trunk at z 3, so a blast drives the trunk toward +z, which the sign test checks.
	/// </summary>
	void Build(int level = 1)
	{
		Prefs.SetInt("LevelDifficultySelected", level);
		BuildForest(() =>
		{
			coinPrefab.tag = "coin";
			diamondPrefab.tag = "diamond";
			tile = Obj("tile").transform;
			shield = Obj("blast", "makuraShield").AddComponent<SphereCollider>();
			shield.isTrigger = true;
			shield.transform.position = new Vector3(0, 0, 1);
			trunk = Prop(Obj("stillTrunk"), "trunk");
			trunk.transform.position = new Vector3(0, 0, 3);
			trunk.AddComponent<Rigidbody>().isKinematic = true;
			trunk.AddComponent<StillTrunk>();

			ground = Obj("groundGenerator").AddComponent<GroundGenerator>();
			ground.spikePlants = new[] { Prop(Host.Prefab("spiky"), "spiky") };
			// Only the spiky prefab gets a point value, 10, which the spiky test later sees as the
			// score for one blast.
			ground.spikePlants[0].AddComponent<SpikyPlantTrigger>().pointValue = 10;
			ground.directionSign = Prop(Host.Prefab("sign"), "sign");
			ground.directionSign.AddComponent<DirectionTrigger>();
			ground.rawCoinsGM = Host.Prefab("rawCoins");
			ground.rawCoinsGM.AddComponent<RawCoins>();

			// The carnivorous plant carries a trigger sphere for sensing and a head with its own
			// trigger box that takes the damage. It also has a falling sound, a point where coins
			// drop, and a skin renderer that the blue variant switches to the blue material.
			GameObject plant = Host.Prefab("carnPlant");
			plant.tag = "carnPlant";
			plant.AddComponent<Animator>();
			plant.AddComponent<AudioSource>().clip = Host.Clip(1f);
			plant.AddComponent<SphereCollider>().isTrigger = true;
			plant.AddComponent<HashIDsCarnPlant>();
			var attack = plant.AddComponent<CarnivorousPlantAttack>();
			GameObject head = Obj("head", parent: plant);
			head.AddComponent<BoxCollider>().isTrigger = true;
			attack.damageScript = head.AddComponent<CarnivorousPlantDamage>();
			attack.damageScript.plantGM = plant;
			attack.fallingAudio = Obj("falling", parent: plant).AddComponent<AudioSource>();
			attack.fallingAudio.clip = Host.Clip(1f);
			attack.generationCoins = Obj("coinsPoint", parent: plant).transform;
			attack.skinTexture = Obj("skin", parent: plant).AddComponent<Renderer>();
			attack.bluePlantMaterial = blue;
			ground.carnivorousPlants = plant;

			// The eye prefab starts inactive. Its tongue zone trigger drives the attack animation,
			// and the venom collider under the zone hurts on contact.
			GameObject eye = Prop(Host.Prefab("eye"), "eye");
			eye.SetActive(false);
			GameObject zone = Obj("tongueZone", parent: eye);
			zone.AddComponent<SphereCollider>().isTrigger = true;
			zone.AddComponent<EyeTongueTrigger>().eyeAnim = eye.AddComponent<Animator>();
			var move = eye.AddComponent<EyePositionMove>();
			move.headPosition = zone.transform;
			move.tongueVenom = Obj("venom", parent: zone).AddComponent<SphereCollider>();
			move.tongueVenom.gameObject.AddComponent<EyeTongueHurts>();
			eye.AddComponent<Renderer>();
			eye.AddComponent<PulseEmissive>();
			lamp.eyesControl = Obj("eyesControl").AddComponent<EyesControl>();
			lamp.eyesControl.eyesGM = eye;
		});
	}

	/// <summary>
	/// Tags the object and gives it a one-second sound and a box collider, the parts every
	/// blastable or touchable prop here shares.
	/// </summary>
	static GameObject Prop(GameObject g, string tag)
	{
		g.tag = tag;
		g.AddComponent<AudioSource>().clip = Host.Clip(1f);
		g.AddComponent<BoxCollider>();
		return g;
	}

	static GameObject[] Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag); }

	/// <summary>
	/// Reads the points of each coin found by tag, in the order FindGameObjectsWithTag returns
	/// them, because the tests compare the result as an ordered array.
	/// </summary>
	static int[] CoinValues() { return Tagged("coin").Select(c => c.GetComponent<CoinTrigger>().points).ToArray(); }

	/// <summary>
	/// Reads MakuraHealth's private health field through reflection, so renaming that field breaks
	/// these tests at run time, not at compile time.
	/// </summary>
	float Hp() { return (float)typeof(MakuraHealth).GetField("health", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(health); }

	/// <summary>
	/// Sends the message with a Collision built from the player's collider, as if the player had
	/// bumped into g.
	/// </summary>
	void Touch(GameObject g, string message = "OnCollisionEnter") { g.SendMessage(message, new Collision(playerCollider)); }

	/// <summary>The player's horizontal velocity points away from <paramref name="from"/>.</summary>
	void AssertPushedFrom(GameObject from)
	{
		// Only x and z enter the dot product, so the vertical part of the push neither helps nor
		// hurts the check.
		Vector3 away = player.transform.position - from.transform.position, v = player.rigidbody.velocity;
		Assert.True(v.x * away.x + v.z * away.z > 0);
	}

	/// <summary>
	/// Each call flips pause, so the calls come in pairs. The step after the key lets the toggle
	/// take effect before the test goes on.
	/// </summary>
	static void Escape() { Host.PressKey(KeyCode.Escape); Host.Step(); }

	/// <summary>
	/// Each call makes a fresh lantern and touches it, so it counts as one more lantern picked. The
	/// tongue test calls it four times to go from level 3 to difficulty 6.
	/// </summary>
	void PickLantern()
	{
		GameObject l = Obj("lantern");
		l.AddComponent<AudioSource>().clip = Host.Clip(1f);
		l.AddComponent<LampTrigger>();
		Touch(l);
	}

	[Fact]
	public void PointsDropAsCoinsSmallestFirstAndATouchedCoinScoresRisesAndGoes()
	{
		Build();
		// The 287 points drop as 1+1+5+5+25+125+125, smallest first over time: by 0.3 s only the
		// two 1s are out, and by 1.8 s all seven are.
		coins.GetCoins(tile, 287, false);
		Host.Run(0.3f);
		Assert.Equal(new[] { 1, 1 }, CoinValues());
		Host.Run(1.5f);
		Assert.Equal(new[] { 1, 1, 5, 5, 25, 125, 125 }, CoinValues());

		GameObject coin = Tagged("coin").Last();
		// Touching the same coin twice scores it only once, 125.
		Touch(coin);
		Touch(coin);
		Assert.Equal(125, points.GetNumberPoints());
		float y = coin.transform.position.y;
		Host.Run(0.5f);
		Assert.True(coin.transform.position.y > y + 4);
		Host.Run(0.6f);
		Assert.True(coin == null);

		// The 125 coin has gone, leaving 162. Two drops of 60, the second started before the first
		// finished, add 120 more.
		coins.GetCoins(tile, 60, false);
		Host.Run(0.3f);
		coins.GetCoins(tile, 60, false);
		Host.Run(1.5f);
		Assert.Equal(162 + 120, CoinValues().Sum());
	}

	[Fact]
	public void CoinsOverEachValueBandGlowItsColour()
	{
		Build();
		// The values sit on either side of 125, 25 and 5. At these points above 125 glows magenta,
		// 26 to 125 green, 6 to 25 blue, and 5 has no _EmissiveColor entry.
		GameObject[] made = new[] { 126, 125, 26, 25, 6, 5 }.Select(v => coins.GetCoin(tile, v)).ToArray();
		Host.Step();
		Color?[] glow = { Color.magenta, Color.green, Color.green, Color.blue, Color.blue, null };
		for (int i = 0; i < made.Length; i++)
			Assert.Equal(glow[i], made[i].renderer.material.values.TryGetValue("_EmissiveColor", out object c) ? (Color?)c : null);
	}

	[Fact]
	public void DroppedCoinsGoAfter15SecondsUntouchedPlacedOnesStay()
	{
		Build();
		// GetCoin places a coin and GetCoins drops one. Only the dropped coin vanishes between
		// 14.9 s and 15.1 s.
		GameObject placed = coins.GetCoin(tile, 5);
		coins.GetCoins(tile, 1, false);
		GameObject dropped = Tagged("coin").Last();
		Host.Run(14.9f);
		Assert.True(dropped != null);
		Host.Run(0.2f);
		Assert.True(dropped == null && placed != null);
	}

	[Fact]
	public void DroppedDiamondScoresByDifficultyHealsAndCounts()
	{
		Build(2);
		// Seed 3 makes the drops repeatable. Up to 60 one-point drops with the diamond flag are
		// tried until a diamond shows up.
		Random.InitState(3);
		GameObject diamond = null;
		for (int i = 0; i < 60 && diamond == null; i++)
		{
			coins.GetCoins(tile, 1, true);
			Host.Run(0.3f);
			diamond = GameObject.FindGameObjectWithTag("diamond");
		}
		// After 25 damage, touching the diamond twice at level 2 scores 70 once, leaves health at
		// 85 and records one diamond found. The diamond is gone by 1.1 s.
		health.GetDamage(25f, false);
		Touch(diamond);
		Touch(diamond);
		Assert.Equal(70, points.GetNumberPoints());
		Assert.Equal(85f, Hp());
		Assert.Equal(1, Prefs.GetInt("diamondFoundEver"));
		Host.Run(1.1f);
		Assert.True(diamond == null);
	}

	[Fact]
	public void CoinRowLaysSixSilentCoinsWorthTwoToTwelvePlusTheSeconds()
	{
		Build();
		// With the tile turned 90°, the row lies along x from -3 to 2, one unit apart. After 3.1 s
		// of play the values run 5 to 15 by twos, that is two to twelve plus 3 seconds, and no
		// coin in the row plays its sound.
		tile.rotation = Quaternion.Euler(0, 90, 0);
		Host.Run(3.1f);
		ground.GetRawCoins(tile);
		Assert.Equal(new[] { 5, 7, 9, 11, 13, 15 }, CoinValues());
		GameObject[] row = Tagged("coin");
		for (int i = 0; i < 6; i++)
		{
			Assert.Equal(i - 3, row[i].transform.position.x, 3);
			Assert.False(row[i].audio.isPlaying);
		}
	}

	[Fact]
	public void CarnivorousPlantTurnsBitesAndDiesIntoCoinsAndARedKill()
	{
		Build(2);
		ground.GetCarnivorousPlants(tile);
		GameObject plant = Tagged("carnPlant")[0];
		var attack = plant.GetComponent<CarnivorousPlantAttack>();
		CarnivorousPlantDamage head = attack.damageScript;
		// At level 2, entering sets the head's health to 40 and a stay starts the Attack
		// animation.
		plant.SendMessage("OnTriggerEnter", playerCollider);
		Assert.Equal(40f, head.health);
		plant.SendMessage("OnTriggerStay", playerCollider);
		Assert.True(plant.GetComponent<Animator>().GetBool("Attack"));
		// While paused (between the two Escapes) the plant keeps its facing for 1 s. Once resumed
		// it turns to face the player within 2 s, with a dot product above 0.99.
		Escape();
		Vector3 facing = plant.transform.forward;
		Host.Run(1f);
		Assert.Equal(facing, plant.transform.forward);
		Escape();
		Host.Run(2f);
		Vector3 toPlayer = (player.transform.position - plant.transform.position).normalized;
		Assert.True(Vector3.Dot(plant.transform.forward, toPlayer) > 0.99f);

		// A bite from the head costs 15, leaving 85, and pushes the player away from the head.
		head.SendMessage("OnTriggerEnter", playerCollider);
		Host.Step();
		Assert.Equal(85f, Hp());
		AssertPushedFrom(head.gameObject);

		// A shield hit counts only after CoreExposed, and only once per exposure: two hits after
		// one exposure take 15, from 40 to 25. Two more exposures with a hit each finish it and
		// set Die.
		head.SendMessage("OnTriggerEnter", shield);
		Assert.Equal(40f, head.health);
		plant.SendMessage("CoreExposed");
		head.SendMessage("OnTriggerEnter", shield);
		head.SendMessage("OnTriggerEnter", shield);
		Assert.Equal(25f, head.health);
		for (int i = 0; i < 2; i++)
		{
			plant.SendMessage("CoreExposed");
			head.SendMessage("OnTriggerEnter", shield);
		}
		Assert.True(plant.GetComponent<Animator>().GetBool("Die"));
		// FallingSound plays the falling audio and counts one red kill. After 3 s the plant has
		// sunk below -0.5 and dropped coins worth 120, and 1.5 s later it is gone.
		plant.SendMessage("FallingSound");
		Assert.True(attack.fallingAudio.isPlaying);
		Assert.Equal(1, Prefs.GetInt("carnPlantsRedKilledEver"));
		Host.Run(3f);
		Assert.True(plant.transform.position.y < -0.5f);
		Assert.Equal(120, CoinValues().Sum());
		Host.Run(1.5f);
		Assert.True(plant == null);
	}

	[Fact]
	public void BluePlantSensesWiderAttacksFastAndCountsAsBlue()
	{
		Build(2);
		ground.GetCarnivorousPlants(tile);
		// Of the three plants at level 2, index 2 is the blue one here. It has sense radius 2 and
		// the blue material, sets FastAttack instead of Attack, clears it on exit, and its fall
		// counts as a blue kill, not a red one.
		GameObject plant = Tagged("carnPlant")[2];
		Animator anim = plant.GetComponent<Animator>();
		Assert.Equal(2f, plant.GetComponent<SphereCollider>().radius);
		Assert.Same(blue, plant.GetComponent<CarnivorousPlantAttack>().skinTexture.material);
		plant.SendMessage("OnTriggerEnter", playerCollider);
		plant.SendMessage("OnTriggerStay", playerCollider);
		Assert.True(anim.GetBool("FastAttack") && !anim.GetBool("Attack"));
		plant.SendMessage("OnTriggerExit", playerCollider);
		Assert.False(anim.GetBool("FastAttack"));
		plant.SendMessage("FallingSound");
		Assert.Equal(1, Prefs.GetInt("carnPlantsBlueKilledEver"));
		Assert.Equal(0, Prefs.GetInt("carnPlantsRedKilledEver"));
	}

	[Fact]
	public void SpikyPlantHurtsUnlessPausedOrDeadAndABlastKnocksItAwayForPoints()
	{
		Build(2);
		ground.GetSpikePlants(tile, 2);
		GameObject spiky = Tagged("spiky")[0], other = Tagged("spiky")[1];
		// Each stay costs 2 health and pushes the player away, but while paused it costs nothing.
		Touch(spiky, "OnCollisionStay");
		Host.Step();
		Assert.Equal(98f, Hp());
		AssertPushedFrom(spiky);
		Escape();
		Touch(spiky, "OnCollisionStay");
		Assert.Equal(98f, Hp());
		Escape();

		// Two blasts score 10 once and count one destroyed plant. The plant rises past y 4 within
		// 0.9 s and is gone by 1.1 s.
		spiky.SendMessage("OnTriggerEnter", shield);
		spiky.SendMessage("OnTriggerEnter", shield);
		Assert.Equal(10, points.GetNumberPoints());
		Assert.Equal(1, Prefs.GetInt("spikyPlantsDestroyedEver"));
		Host.Run(0.9f);
		Assert.True(spiky.transform.position.y > 4);
		Host.Run(0.2f);
		Assert.True(spiky == null);

		while (Hp() > 0) Touch(other, "OnCollisionStay");
		Host.Run(0.3f);
		Vector3 v = player.rigidbody.velocity;
		Touch(other, "OnCollisionStay");
		Host.Step();
		Assert.Equal(v, player.rigidbody.velocity);
	}

	[Fact]
	public void BlastKnocksSignAndStillTrunkAwayForASecond()
	{
		Build();
		// A blast from z 1 sends the trunk at z 3 off at speed 10, upward and toward +z. The sign
		// rises more than 4, and both are destroyed between 0.9 s and 1.1 s.
		ground.GetDirections(tile, Quaternion.identity);
		GameObject sign = Tagged("sign")[0];
		float y = sign.transform.position.y;
		sign.SendMessage("OnTriggerEnter", shield);
		trunk.SendMessage("OnTriggerEnter", shield);
		Vector3 v = trunk.rigidbody.velocity;
		Assert.Equal(10f, v.magnitude, 3);
		Assert.True(v.y > 0 && v.z > 0);
		Host.Run(0.9f);
		Assert.True(sign.transform.position.y > y + 4 && trunk != null);
		Host.Run(0.2f);
		Assert.True(sign == null && trunk == null);
	}

	[Fact]
	public void DarknessBringsEyesUnlessPausedAndALanternSendsThemAway()
	{
		Build();
		// With the light discharging, after 21 s the radius is 11.5 and four eyes are out. Ten
		// more paused seconds change nothing. After 25 s more of play there are eight eyes and the
		// limit collider is off.
		lamp.dischargeLight = true;
		Host.Run(21f);
		Escape();
		Host.Run(5f);
		Assert.Equal(11.5f, lamp.whiteEyesLimit.radius, 1);
		Assert.Equal(4, Tagged("eye").Length);
		Host.Run(10f);
		Assert.Equal(11.5f, lamp.whiteEyesLimit.radius, 1);
		Escape();
		Host.Run(25f);
		Assert.Equal(8, Tagged("eye").Length);
		Assert.False(lamp.whiteEyesLimit.enabled);

		// Five seconds after a lantern, eyes told EyeIsHidden are gone by the next frame and the
		// radius is back at 18.
		PickLantern();
		Host.Run(5f);
		foreach (GameObject eye in Tagged("eye")) eye.SendMessage("EyeIsHidden");
		Host.Step();
		Assert.Empty(Tagged("eye"));
		Assert.Equal(18f, lamp.whiteEyesLimit.radius, 1);
	}

	[Fact]
	public void LightStopsRunningDownOnceThePlayerDies()
	{
		Build();
		lamp.dischargeLight = true;
		Host.Run(30f);
		// After death the radius stays fixed over the next 5 s.
		health.GetDamage(100f, false);
		float radius = lamp.whiteEyesLimit.radius;
		Host.Run(5f);
		Assert.Equal(radius, lamp.whiteEyesLimit.radius);
	}

	[Fact]
	public void ShownEyeRespawnsAheadPulsesAndABlastScoresAndSendsItBack()
	{
		Build();
		Host.Step();
		// NumberOfEyes(1) shows one eye 18.5 ahead along z, within 4.5 of the centre on x, at
		// ground level.
		lamp.eyesControl.NumberOfEyes(1);
		Host.Step();
		GameObject eye = Tagged("eye")[0];
		Animator anim = eye.GetComponent<Animator>();
		Vector3 p = eye.transform.position;
		Assert.True(anim.GetBool("ShowUp"));
		Assert.Equal(18.5f, p.z, 3);
		Assert.True(Mathf.Abs(p.x) <= 4.5f && p.y == 0);

		// Two shield stays score 15 once, count one kill and clear ShowUp. After EyeIsHidden the
		// eye is still hidden at 2.9 s with emissive intensity about 0.73, and shows again by 6.1
		// s.
		eye.SendMessage("OnTriggerStay", shield);
		eye.SendMessage("OnTriggerStay", shield);
		Assert.Equal(15, points.GetNumberPoints());
		Assert.Equal(1, Prefs.GetInt("eyesKilledEver"));
		Assert.False(anim.GetBool("ShowUp"));
		eye.SendMessage("EyeIsHidden");
		Host.Run(2.9f);
		Assert.False(anim.GetBool("ShowUp"));
		Assert.Equal(0.73f, (float)eye.renderer.material.values["_EmissiveIntensity"], 2);
		Host.Run(3.2f);
		Assert.True(anim.GetBool("ShowUp"));
	}

	[Fact]
	public void TongueAttacksAlwaysAboveDifficulty5ElseByChanceAndHurts()
	{
		Build(3);
		// Seed 7 makes the chance repeatable. At level 3, 30 entries give at least one attack but
		// not all 30. After four lanterns, difficulty 6 makes all 5 entries attack, and each exit
		// clears Attack.
		Random.InitState(7);
		Host.Step();
		lamp.eyesControl.NumberOfEyes(1);
		Host.Step();
		GameObject eye = Tagged("eye")[0];
		Animator anim = eye.GetComponent<Animator>();
		var move = eye.GetComponent<EyePositionMove>();
		GameObject zone = move.headPosition.gameObject;
		System.Func<int, int> attacks = tries =>
		{
			int n = 0;
			for (int i = 0; i < tries; i++)
			{
				zone.SendMessage("OnTriggerEnter", playerCollider);
				if (anim.GetBool("Attack")) n++;
				zone.SendMessage("OnTriggerExit", playerCollider);
				Assert.False(anim.GetBool("Attack"));
			}
			return n;
		};
		Assert.InRange(attacks(30), 1, 29);
		for (int i = 0; i < 4; i++) PickLantern();
		Assert.Equal(6, controls.GetGameDifficulty());
		Assert.Equal(5, attacks(5));

		// The venom collider starts disabled until EnableVenom. Touching it leaves 96 health and
		// pushes the player away.
		Assert.False(move.tongueVenom.enabled);
		eye.SendMessage("EnableVenom");
		Assert.True(move.tongueVenom.enabled);
		Touch(move.tongueVenom.gameObject, "OnCollisionStay");
		Host.Step();
		Assert.Equal(96f, Hp());
		AssertPushedFrom(move.tongueVenom.gameObject);
	}
}
