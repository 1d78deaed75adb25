/*
 * Checks steering, camera, shooting and path building in the forest scene. Build adds an on-screen
 * joypad, a camera control area, a BlastsGenerator with three blast prefabs and a shot button, and
 * a GroundGenerator loaded with tagged path pieces and content, then steps one frame. Input comes
 * from simulated touches through Hold, Swipe and Tap, and Escape toggles pause. Path tests make a
 * FloorPointControl node, send it trigger messages with the main camera's collider, then count
 * spawned pieces by tag.
 */
using UnityEngine;
using Xunit;
using Shape = GroundGenerator.PathShapes;
using Pick = FloorPointControl.RandomGM;

/// <summary>F2 steering, F3 camera, F4 shooting and F5 path in the forest level.</summary>
public class ForestMovementTests : ForestScene
{
	JoyPadControl pad;
	BlastsGenerator blasts;
	GroundGenerator ground;
	FloorPointControl node;

	static GameObject Piece(string tag)
	{
		GameObject g = Host.Prefab(tag);
		g.tag = tag;
		return g;
	}

	/// <summary>
	/// Builds a blast prefab with a child mesh tagged shotMesh and a sound of the given length that
	/// plays on awake. The switch hands the mesh to whichever renderer field the blast type has,
	/// and WaveBlast also gets the prefab's own renderer as its second one.
	/// </summary>
	static GameObject Shot<T>(string tag, float sound = 0.5f) where T : MonoBehaviour
	{
		GameObject g = Piece(tag);
		Renderer r = Obj("mesh", "shotMesh", g).AddComponent<Renderer>();
		AudioSource a = g.AddComponent<AudioSource>();
		a.clip = Host.Clip(sound);
		a.playOnAwake = true;
		g.AddComponent<Animator>();
		g.AddComponent<SphereCollider>();
		g.AddComponent<Renderer>();
		switch (g.AddComponent<T>())
		{
			case LightBlast l: l.lightRenderer = r; break;
			case SwirlBlast s: s.swirlRenderer = r; break;
			case WaveBlast w: w.waveRendererOne = r; w.waveRendererTwo = g.renderer; break;
			case ShotMushroom m: m.makuraMesh = r; break;
		}
		return g;
	}

	void Build(System.Action extra = null)
	{
		BuildForest(() =>
		{
			GameObject g = Button("joypad", new Rect(100, 100, 200, 200));
			g.AddComponent<AudioSource>().loop = true;
			g.audio.clip = Host.Clip(1f);
			pad = g.AddComponent<JoyPadControl>();
			pad.joystickTexture = Button("knob", new Rect(150, 150, 100, 100)).guiTexture;
			pad.webPad = Button("webPad", new Rect(100, 100, 200, 200)).guiTexture;
			pad.cameraControl = Button("cameraArea", new Rect(600, 200, 680, 400)).AddComponent<CameraControl>();
			mainCamera.AddComponent<CameraPosition>().makuraRef = Obj("cameraRef", parent: cameraPivot).transform;

			blasts = Obj("blasts", parent: player).AddComponent<BlastsGenerator>();
			blasts.shootTrans = Obj("shootPoint", parent: player).transform;
			blasts.shootTrans.localPosition = new Vector3(0, 0.5f, 1);
			blasts.shotLight = Shot<LightBlast>("light");
			blasts.shotSwirl = Shot<SwirlBlast>("swirl");
			blasts.shotWave = Shot<WaveBlast>("wave");
			Button("shotButton", new Rect(1100, 20, 150, 150)).AddComponent<ButtonShot>().blastsGenerator = blasts;

			ground = Obj("ground").AddComponent<GroundGenerator>();
			ground.pathStraight = Piece("straight");
			ground.pathL = Piece("L");
			ground.pathT = Piece("T");
			ground.pathClosed = Piece("closed");
			ground.spikePlants = new[] { Piece("spikes"), Piece("spikes") };
			GameObject plant = ground.carnivorousPlants = Piece("carnPlant");
			plant.AddComponent<SphereCollider>();
			plant.AddComponent<CarnivorousPlantAttack>().skinTexture = plant.AddComponent<Renderer>();
			ground.floatingTrunksGroundGM = Piece("trunks");
			ground.treasureGM = Piece("treasure");
			ground.rawCoinsGM = Piece("coinRow");
			ground.directionSign = Piece("sign");
			ground.goblinTurnTrigger = Piece("goblinTurnTrigger");
			if (extra != null) extra();
		});
		Host.Step();
	}

	FloorPointControl Node(Shape shape)
	{
		// The node sits 40 along z, and both random lists are empty, so only what a test switches
		// on is generated.
		node = Obj("node").AddComponent<FloorPointControl>();
		node.transform.position = new Vector3(0, 0, 40);
		node.floorGenerator = ground;
		node.pathShape = shape;
		node.firstRandomGM = node.secondRandomGM = new Pick[0];
		return node;
	}

	static void Hold(float x, float y, float seconds)
	{
		// Holds one moved touch at (x, y) for seconds divided by frameTime frames, rounded,
		// renewed every frame. The tests show the pad letting go on the first frame without a
		// touch.
		for (int i = 0; i < System.Math.Round(seconds / Host.frameTime); i++)
		{
			Host.SetTouches(Finger(x, y, TouchPhase.Moved));
			Host.Step();
		}
	}

	static void Escape()
	{
		Host.PressKey(KeyCode.Escape);
		Host.Step();
	}

	static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }

	static float Yaw(Component c) { return c.transform.eulerAngles.y; }

	float Speed { get { return player.GetComponent<Animator>().GetFloat("Speed"); } }

	/// <summary>
	/// Begins at (900, 400), moves by dx with a matching deltaPosition for 0.3 s, then ends and
	/// lets 1 s pass. A 30 pixel swipe turns the camera pivot to 60°.
	/// </summary>
	void Swipe(float dx)
	{
		Host.SetTouches(Finger(900, 400, TouchPhase.Began));
		Host.Step();
		Host.SetTouches(new Touch { position = new Vector2(900 + dx, 400), deltaPosition = new Vector2(dx, 0), phase = TouchPhase.Moved });
		Host.Run(0.3f);
		Host.SetTouches(Finger(900 + dx, 400, TouchPhase.Ended));
		Host.Run(1f);
	}

	void Touch(string name) { node.SendMessage(name, mainCamera.collider); }

	// F2
	[Fact]
	public void FixedPadSteersAtKnobSpeedTurnedByCameraWithWalkingSound()
	{
		// The pad spans (100, 100, 200, 200), so its centre is (200, 200), and a touch at (250,
		// 200) is 50 right of it. The 100-wide knob is centred there at inset (200, 150), the
		// speed is 0.5, and the heading is 90 plus the camera's 30, which gives 120. An sfx volume
		// of 0.8 gives a walking volume of 0.4.
		PreviewLabs.PlayerPrefs.SetFloat("sfxVolume", 0.8f);
		Build(() => cameraPivot.transform.localEulerAngles = new Vector3(0, 30, 0));
		Hold(250, 200, 1f);
		Assert.True(pad.webPad.enabled && pad.joystickTexture.enabled);
		Assert.Equal(new Vector2(200, 150), new Vector2(pad.joystickTexture.pixelInset.x, pad.joystickTexture.pixelInset.y));
		Assert.Equal(0.5f, Speed, 4);
		Assert.Equal(120f, Yaw(player.transform), 1f);
		Assert.True(pad.audio.isPlaying);
		Assert.Equal(0.4f, pad.audio.volume, 4);

		Host.Step();
		Assert.Equal(0f, Speed);
		Assert.False(pad.audio.isPlaying || pad.webPad.enabled || pad.joystickTexture.enabled);
	}

	[Fact]
	public void TouchOutsideTheAreaDoesNothingAndVolumeZeroIsSilent()
	{
		PreviewLabs.PlayerPrefs.SetFloat("sfxVolume", 0f);
		Build();
		// (700, 700) is off the pad and does nothing. (200, 300) is 100 straight above the centre,
		// which gives full speed 1, while volume 0 keeps the walking sound off.
		Hold(700, 700, 0.1f);
		Assert.False(pad.webPad.enabled);
		Assert.Equal(0f, Speed);
		Hold(200, 300, 0.1f);
		Assert.Equal(1f, Speed, 4);
		Assert.False(pad.audio.isPlaying);
	}

	[Fact]
	public void FreePadJumpsToTheTouchKeptInsideTheArea()
	{
		PreviewLabs.PlayerPrefs.SetBool("freeJoypad", true);
		Build();
		// A free pad moves to centre on the touch but stays inside the area, so the touch at (480,
		// 20) gives inset (300, 0), not (380, -80).
		Hold(480, 20, 0.1f);
		Assert.Equal(new Rect(300, 0, 200, 200), pad.webPad.pixelInset);
		Assert.Equal(1f, Speed, 4);
		Assert.True(pad.audio.isPlaying);
		Host.Step();
		Assert.False(pad.guiTexture.enabled || pad.webPad.enabled || pad.joystickTexture.enabled);
	}

	[Fact]
	public void PauseAndDeathStopSteeringAndResumeReadsPadModeAgain()
	{
		Build();
		// While paused there is no steering and the pad stays hidden. freeJoypad is switched on
		// between a pause and a resume and takes effect, so the mode is read again on resume.
		// Death stops movement at once and blocks further steering.
		Escape();
		Hold(250, 200, 0.1f);
		Assert.Equal(0f, Speed);
		Assert.False(pad.webPad.enabled);
		Escape();
		Hold(250, 200, 0.1f);
		Assert.Equal(100f, pad.webPad.pixelInset.x);

		Escape();
		PreviewLabs.PlayerPrefs.SetBool("freeJoypad", true);
		Escape();
		Hold(480, 20, 0.1f);
		Assert.Equal(300f, pad.webPad.pixelInset.x);

		health.GetDamage(100f, false);
		Assert.Equal(0f, Speed);
		Hold(250, 200, 0.1f);
		Assert.Equal(0f, Speed);
		Assert.False(pad.webPad.enabled);
	}

	// F3
	[Fact]
	public void SwipeTurnsTheCameraATapSwingsItBehindAndPausedSwipesDoNothing()
	{
		Build();
		Swipe(30);
		// A tap at the swipe spot swings the camera back behind within 1 s, and a swipe while
		// paused leaves it there.
		Assert.Equal(60f, Yaw(cameraPivot.transform), 1);
		Tap(900, 400);
		Host.Run(1f);
		Assert.Equal(0f, Mathf.DeltaAngle(0, Yaw(cameraPivot.transform)), 1);

		Escape();
		Swipe(30);
		Assert.Equal(0f, Mathf.DeltaAngle(0, Yaw(cameraPivot.transform)), 1);
	}

	[Fact]
	public void WalkingStraightOverASecondEasesTheCameraTowardTheHeading()
	{
		Build();
		// For the first second of walking right the camera stays at 0. Over the next 0.6 s it
		// eases toward the heading, ending between 2° and 20°.
		Hold(300, 200, 1f);
		Assert.Equal(0f, Mathf.DeltaAngle(0, Yaw(cameraPivot.transform)), 3);
		Hold(300, 200, 0.6f);
		Assert.InRange(Yaw(cameraPivot.transform), 2f, 20f);
	}

	[Fact]
	public void CamerasFollowThePlayerFromBehindAndAbove()
	{
		Transform other = null;
		Build(() =>
		{
			// The player stands at (5, 0, 3) facing +x with the pivot turned to match. After 2 s
			// both cameras sit 2.2 behind and 1.4 up at (2.8, 1.4, 3), facing 90. The main one
			// pitches down 10°, and the other looks along (2.2, -0.5, 0).
			player.transform.position = new Vector3(5, 0, 3);
			player.transform.eulerAngles = cameraPivot.transform.eulerAngles = new Vector3(0, 90, 0);
			other = Obj("camera2").AddComponent<CameraPositionNew>().transform;
		});
		Host.Run(2f);
		foreach (Transform t in new[] { mainCamera.transform, other })
		{
			Assert.True(Vector3.Distance(new Vector3(2.8f, 1.4f, 3), t.position) < 0.01f);
			Assert.Equal(90f, Yaw(t), 1);
		}
		Assert.Equal(10f, mainCamera.transform.eulerAngles.x, 1);
		Assert.True(Vector3.Distance(new Vector3(2.2f, -0.5f, 0).normalized, other.forward) < 0.01f);
	}

	// F4
	[Fact]
	public void ShotButtonFiresTheLightBlastWhichClearsAfterShotDoneAndItsSound()
	{
		Build();
		Host.Run(0.2f);
		// A tap at (1150, 100) lands on the shot button and fires the light blast at the shoot
		// point. ShotDone hides its renderer at once, and the blast is destroyed between 0.3 s and
		// 0.6 s.
		Tap(1150, 100);
		GameObject shot = GameObject.FindGameObjectWithTag("light");
		Assert.True(blasts.shootTrans.position == shot.transform.position);
		shot.SendMessage("ShotDone");
		Assert.False(shot.GetComponent<LightBlast>().lightRenderer.enabled);
		Host.Run(0.3f);
		Assert.True(shot);
		Host.Run(0.3f);
		Assert.False(shot);
	}

	[Theory]
	[InlineData(null, 0f, 0.02f, "light")]
	[InlineData("bogus", 0.1f, 0.02f, "light")]
	[InlineData(BlastNames.Swirl, BlastNames.SwirlDelay, 0.6f, "swirl")]
	[InlineData(BlastNames.Wave, BlastNames.WaveDelay, 0.4f, "wave")]
	public void EquippedBlastFiresAtMostOncePerDelay(string name, float delay, float wait, string tag)
	{
		// With no saved name the light blast is used, and a bogus name with a 0.1 delay behaves
		// the same. A second tap within wait is ignored, and one after a further wait fires.
		if (name != null)
		{
			PreviewLabs.PlayerPrefs.SetString("blastName", name);
			PreviewLabs.PlayerPrefs.SetFloat("blastDelay", delay);
		}
		Build();
		Host.Run(1.1f);
		Tap(1150, 100);
		Host.Run(wait);
		Tap(1150, 100);
		Assert.Equal(1, Count(tag));
		Host.Run(wait);
		Tap(1150, 100);
		Assert.Equal(2, Count(tag));
	}

	[Fact]
	public void ShotButtonDoesNothingPausedOrAfterDeath()
	{
		Build();
		Host.Run(0.2f);
		Escape();
		Tap(1150, 100);
		Escape();
		health.GetDamage(100f, false);
		Tap(1150, 100);
		Assert.Equal(0, Count("light"));
	}

	[Fact]
	public void ShotDefaultFacesTheCameraStepsItsFramesThenHidesAndGoes()
	{
		// ShotDefault faces back toward the camera at yaw 180. After 0.06 s its emissive offset
		// has stepped to (0.5, 0). By 0.66 s the collider centre has risen to 1.5 and the collider
		// and renderer are off, and 0.4 s later it is gone.
		Build(() => blasts.shotLight = Shot<ShotDefault>("light", 1f));
		Host.Run(0.2f);
		Tap(1150, 100);
		GameObject shot = GameObject.FindGameObjectWithTag("light");
		Assert.Equal(180f, Yaw(shot.transform), 1);
		Host.Run(0.06f);
		Assert.Equal(new Vector2(0.5f, 0), shot.renderer.sharedMaterial.values["_EmissiveOffset"]);
		Host.Run(0.6f);
		Assert.Equal(1.5f, shot.GetComponent<SphereCollider>().center.y, 4);
		Assert.False(shot.collider.enabled || shot.renderer.enabled);
		Assert.True(shot);
		Host.Run(0.4f);
		Assert.False(shot);
	}

	[Fact]
	public void BlastsStopAnimatingWhilePausedAndClearAfterShotDone()
	{
		Build();
		// Instances of all four blast types are checked. Pausing sets every animator speed to 0
		// and resuming sets it to 1. ShotDone stops each one, hides every shotMesh, the wave's own
		// renderer and the mushroom's collider, and all are destroyed between 0.3 s and 0.6 s.
		GameObject[] shots = System.Array.ConvertAll(new[] { blasts.shotLight, blasts.shotSwirl, blasts.shotWave, Shot<ShotMushroom>("mushroom") },
			p => (GameObject)Object.Instantiate(p));
		Escape();
		Assert.All(shots, s => Assert.Equal(0f, s.GetComponent<Animator>().speed));
		Escape();
		foreach (GameObject s in shots)
		{
			Assert.Equal(1f, s.GetComponent<Animator>().speed);
			s.SendMessage("ShotDone");
			Assert.Equal(0f, s.GetComponent<Animator>().speed);
		}
		Assert.All(GameObject.FindGameObjectsWithTag("shotMesh"), m => Assert.False(m.renderer.enabled));
		Assert.False(shots[2].renderer.enabled || shots[3].collider.enabled);
		Host.Run(0.3f);
		Assert.All(shots, s => Assert.True(s));
		Host.Run(0.3f);
		Assert.All(shots, s => Assert.False(s));
	}

	// F5
	[Fact]
	public void NodeBuildsItsTileAndContentOnceTheCameraEntersAndRemovesItAfterItLeaves()
	{
		Build(() =>
		{
			Node(Shape.Straight);
			node.generateCarnivPlants = node.generateFloatingTrunks = node.generateTreasure = node.generateRawCoins = true;
		});
		// The node gets a solid 20 by 20 floor box whose top is at the node's height: the centre
		// is at -0.5 and the height is 1. Once the camera enters, the straight tile appears at the
		// node with 10 spikes and one of each content prefab switched on, plus a sign.
		BoxCollider floor = node.GetComponent<BoxCollider>();
		Assert.Equal(new Vector3(20, 1, 20), floor.size);
		Assert.Equal(new Vector3(0, -0.5f, 0), floor.center);
		Assert.False(floor.isTrigger);

		Touch("OnTriggerEnter");
		GameObject tile = GameObject.FindGameObjectWithTag("straight");
		Assert.Equal(node.transform.position, tile.transform.position);
		Assert.Equal(10, Count("spikes"));
		foreach (string tag in new[] { "carnPlant", "trunks", "treasure", "coinRow", "sign" })
			Assert.Equal(1, Count(tag));

		// Leaving hides the tile and removes the spikes at once, and the tile is destroyed between
		// 4.9 s and 5.1 s.
		Touch("OnTriggerExit");
		Assert.False(tile.activeSelf);
		Assert.Equal(0, Count("spikes"));
		Host.Run(4.9f);
		Assert.True(tile);
		Host.Run(0.2f);
		Assert.False(tile);
	}

	[Fact]
	public void CameraComingBackShowsTheTileAgainWithoutBuilding()
	{
		Build(() => Node(Shape.Straight));
		Touch("OnTriggerEnter");
		GameObject tile = GameObject.FindGameObjectWithTag("straight");
		Touch("OnTriggerExit");
		Host.Run(3f);
		// Re-entering 3 s after leaving shows the same tile again. 3 s later it still exists, and
		// nothing has been built twice.
		Touch("OnTriggerEnter");
		Host.Run(3f);
		Assert.True(tile.activeSelf);
		Assert.Equal(1, Count("straight"));
		Assert.Equal(10, Count("spikes"));
	}

	[Theory]
	[InlineData(Shape.Straight, "straight", 0f, -1f)]
	[InlineData(Shape.Left, "L", 90f, 270f)]
	[InlineData(Shape.Right, "L", 0f, 90f)]
	[InlineData(Shape.TLeft, "T", 90f, -1f)]
	[InlineData(Shape.TRight, "T", 270f, -1f)]
	[InlineData(Shape.Closed, "closed", 0f, -1f)]
	public void ShapeGivesItsTileTurnAndGoblinMarker(Shape shape, string tile, float yaw, float marker)
	{
		Build(() => Node(shape));
		// Goblin markers exist right after Build, before the camera enters. A marker argument of
		// -1 means the shape places no marker.
		GameObject[] markers = GameObject.FindGameObjectsWithTag("goblinTurnTrigger");
		Assert.Equal(marker < 0 ? 0 : 1, markers.Length);
		if (marker >= 0) Assert.Equal(marker, markers[0].transform.eulerAngles.y, 1);
		Touch("OnTriggerEnter");
		Assert.Equal(yaw, Yaw(GameObject.FindGameObjectWithTag(tile).transform), 1);
	}

	[Theory]
	[InlineData(1, 0, 1, 0)]
	[InlineData(2, 0, 2, 1)]
	[InlineData(3, 2, 0, 4)]
	public void CarnivorousPlantsFollowDifficulty(int level, int lamps, int red, int blue)
	{
		PreviewLabs.PlayerPrefs.SetInt("LevelDifficultySelected", level);
		Build(() => Node(Shape.Straight).generateCarnivPlants = true);
		// The lamps are counted through GotOneLamp notifications. Plants with sense radius 2 are
		// the blue ones, and at level 3 two lamps make all four plants blue.
		for (int i = 0; i < lamps; i++) NotificationCentre.PostNotification(controls, "GotOneLamp");
		Touch("OnTriggerEnter");
		GameObject[] plants = GameObject.FindGameObjectsWithTag("carnPlant");
		int blues = System.Array.FindAll(plants, p => p.GetComponent<SphereCollider>().radius == 2).Length;
		Assert.Equal(blue, blues);
		Assert.Equal(red, plants.Length - blues);
	}

	[Fact]
	public void EachRandomListAddsOnePick()
	{
		Build(() =>
		{
			Node(Shape.Straight).generateDirection = false;
			node.firstRandomGM = new[] { Pick.FloatingTrunks, Pick.Treasure };
			node.secondRandomGM = new[] { Pick.None };
		});
		// The first list yields either trunks or treasure, never both, and None from the second
		// adds nothing. With direction off there is no sign.
		Touch("OnTriggerEnter");
		Assert.Equal(1, Count("trunks") + Count("treasure"));
		Assert.Equal(0, Count("sign") + Count("coinRow") + Count("carnPlant"));
	}
}
