/*
 * Builds the forest level's core objects inside a single Host.Load and keeps references to them in
 * protected fields, so subclasses and tests can reach every part. Panels, alert parts and the back
 * button start deactivated, and the counters get GUIText components. The player carries health,
 * body control, a rigidbody, a collider and a lantern, while the coin and diamond prefabs go to
 * the coins generator. The soundtrack starts silent on a looping 120 s clip, and the optional
 * extra action runs last within the same load.
 */
using UnityEngine;

/// <summary>The forest level's core objects, built as the level holds them, for the forest tests.</summary>
public abstract class ForestScene : Scene
{
	protected ForestControls controls;
	protected BackButton pauseButton;
	protected GameObject backButton, pauseBackground, quitButton, soundsButton, soundsControls, joypadButton, joypadControl;
	protected PopUpAlert alert;
	protected PointsCounter points;
	protected LampsCounter lamps;
	protected TimeCounter time;
	protected GameObject player, cameraPivot, mainCamera, coinPrefab, diamondPrefab;
	protected MakuraHealth health;
	protected MakuraBodyControl body;
	protected Collider playerCollider;
	protected MakuraLampLight lamp;
	protected CoinsGenerator coins;
	protected Soundtrack soundtrack;
	protected ScreenFadeInOut fade;

	/// <summary>
	/// Deactivates the object and returns it, so it can be assigned in the same expression.
	/// </summary>
	static GameObject Hidden(GameObject g) { g.SetActive(false); return g; }

	/// <summary>
	/// Passes the one string as both arguments of Obj, and adds the GUIText before the counter
	/// script.
	/// </summary>
	static T Counter<T>(string tag) where T : Component
	{
		GameObject g = Obj(tag, tag);
		g.AddComponent<GUIText>();
		return g.AddComponent<T>();
	}

	/// <summary>
	/// Makes a pickup prefab whose clip lasts the given number of seconds, with a rigidbody, a
	/// sphere collider and a renderer.
	/// </summary>
	static GameObject Pickup(string name, float sound)
	{
		GameObject g = Host.Prefab(name);
		g.AddComponent<AudioSource>().clip = Host.Clip(sound);
		g.AddComponent<Rigidbody>();
		g.AddComponent<SphereCollider>();
		g.AddComponent<Renderer>();
		return g;
	}

	/// <summary>Builds the level; <paramref name="extra"/> adds objects in the same build, before any Awake.</summary>
	protected void BuildForest(System.Action extra = null)
	{
		Host.Load(() =>
		{
			controls = Obj("gameController", "GameController").AddComponent<ForestControls>();
			// The pause button stays active and the back button starts hidden; their centres are
			// (1210, 730) and (70, 730), the points the tests tap.
			pauseButton = Button("pauseButton", new Rect(1160, 680, 100, 100)).AddComponent<BackButton>();
			backButton = Hidden(Button("backButton", new Rect(20, 680, 100, 100)));
			backButton.AddComponent<BackButton>();
			// The controls get the pause button's script but the back button's whole object.
			controls.pauseButtonScript = pauseButton;
			controls.backButton = backButton;
			controls.pauseBackground = pauseBackground = Hidden(Obj("pauseBackground"));
			controls.quitButton = quitButton = Hidden(Obj("quitButton"));
			controls.soundsButton = soundsButton = Hidden(Obj("soundsButton"));
			controls.soundsControls = soundsControls = Hidden(Obj("soundsControls"));
			controls.joypadButton = joypadButton = Hidden(Obj("joypadButton"));
			controls.joypadControl = joypadControl = Hidden(Obj("joypadControl"));

			alert = Obj("popUpAlert", "popUpAlert").AddComponent<PopUpAlert>();
			alert.gameObject.AddComponent<AudioSource>().clip = Host.Clip(1f);
			alert.background = Hidden(Obj("alertBackground"));
			alert.alertText = Hidden(Obj("alertText"));
			alert.alertText.AddComponent<GUIText>();
			alert.alertNumbers = Hidden(Obj("alertNumbers"));
			alert.alertNumbers.AddComponent<GUIText>();
			alert.backButton = Hidden(Button("alertBackButton", new Rect(540, 300, 200, 80)));
			// Both alert buttons get a reference back to the alert script.
			alert.backButton.AddComponent<PopUpAlertBackButton>().AlertScript = alert;
			alert.notificationsIco = Hidden(Button("notificationsIco", new Rect(20, 20, 80, 80)));
			alert.notificationsIco.AddComponent<PopUpAlertNotificationsButton>().AlertScript = alert;

			points = Counter<PointsCounter>("pointsCounter");
			lamps = Counter<LampsCounter>("lampsCounter");
			time = Counter<TimeCounter>("timeCounter");
			time.secondUnits = Obj("seconds").AddComponent<GUIText>();
			time.minuteUnits = Obj("minutes").AddComponent<GUIText>();

			player = Obj("makura", "makuraPlayer");
			health = player.AddComponent<MakuraHealth>();
			body = player.AddComponent<MakuraBodyControl>();
			player.AddComponent<Rigidbody>();
			playerCollider = player.AddComponent<BoxCollider>();
			GameObject lantern = Obj("lantern", parent: player);
			lamp = lantern.AddComponent<MakuraLampLight>();
			// The light is made a child of the player, not of the lantern object.
			lamp.lampLight = Obj("lampLight", parent: player).AddComponent<Light>();
			lamp.lanternsLight = lantern.AddComponent<Renderer>();
			lamp.whiteEyesLimit = Obj("eyesLimit", "eyesCameraLimit", player).AddComponent<SphereCollider>();
			// The eyes limit is a trigger collider, so it reports overlaps without blocking.
			lamp.whiteEyesLimit.isTrigger = true;

			cameraPivot = Obj("cameraPivot", "cameraPivot");
			mainCamera = Obj("camera", "MainCamera", cameraPivot);
			mainCamera.AddComponent<SphereCollider>();

			coins = Obj("coinsGenerator", "coinsGenerator").AddComponent<CoinsGenerator>();
			coins.coinGM = coinPrefab = Pickup("coin", 1f);
			coinPrefab.AddComponent<CoinTrigger>();
			coins.diamondGM = diamondPrefab = Pickup("diamond", 1f);
			diamondPrefab.AddComponent<DiamondTrigger>();

			soundtrack = Obj("soundtrack").AddComponent<Soundtrack>();
			soundtrack.audio.clip = Host.Clip(120f);
			soundtrack.audio.loop = true;
			// Volume starts at 0, and the tests expect it to reach 0.6 once the fade-in ends.
			soundtrack.audio.volume = 0f;
			fade = Obj("screenFade").AddComponent<ScreenFadeInOut>();

			if (extra != null) extra();
		});
	}
}
