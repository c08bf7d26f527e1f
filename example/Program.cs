/*
 * Main builds the level's objects in a fixed order: ads, managers, results panel and HUD, cameras
 * and player, one zombie, the route, and StageManager last. Only then does it drive frames with
 * Host.Run and Host.Step while faking the player's input. Most objects are created inactive so
 * their fields can be filled before the host wakes their components, and activating them later
 * runs Awake and OnEnable with those fields already set. Go, Add and Point are the shared
 * builders. After play, Main prints the weapon, shot statistics, granted coins and the next scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The host's part for one story level: builds the objects its scene holds from the game's scripts,
// sets their inspector fields, steps frames and plays the level as a player would.
static class Program {
	/// <summary>
	/// Parenting comes before SetActive, so the active state is judged inside the parent's
	/// hierarchy; with active false, components added afterwards are not woken until the object or
	/// its ancestors are all active.
	/// </summary>
	static GameObject Go(string name, GameObject parent = null, bool active = true) {
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// The new object is active, so under an active parent (or none) the component is woken inside
	/// AddComponent, before the caller sets any of its fields; only Start, run at the next host
	/// step, is sure to see them.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null) where T : Component {
		return Go(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// Each point is built inactive under the route and appended to route.navPoints in call order,
	/// so the order of Point calls is the route's order and the caller must activate each point
	/// afterwards.
	/// </summary>
	static NavPoint Point(NavPoints route, string name, Vector3 at, List<Zombie> zombies) {
		var go = Go(name, route.gameObject, false);
		go.transform.position = at;
		go.AddComponent<BoxCollider>();
		var np = go.AddComponent<NavPoint>();
		np.areaZombies = zombies;
		np.stoppers = new List<ZombieTrigger>();
		np.simultaneousLimit = 1;
		route.navPoints.Add(go.transform);
		return np;
	}

	static void Main() {
		// A fixed seed makes repeated runs draw the same random sequence.
		UnityEngine.Random.InitState(7);
		// The ads objects of the game's first scene (free version); AssetLoader starts the ads.
		var ads = Add<AdManager>("AdManager");
		ads.Admob = Go("Admob", ads.gameObject, false);
		ads.admobCS = ads.Admob.AddComponent<Admob_customScript>();
		ads.StartApp = Go("StartApp", ads.gameObject, false);
		ads.FacebookAds = Go("FacebookAds", ads.gameObject, false);
		ads.facebookCS = ads.FacebookAds.AddComponent<FacebookAdsCustomScript>();
		ads.AltivAds = Go("AltivAds", ads.gameObject, false);
		// The chained assignment makes house and ads.altivadsCS the same component, so the banner
		// and interstitial fields set below land on AdManager's reference.
		var house = ads.altivadsCS = ads.AltivAds.AddComponent<PriledexAdsCustomScript>();
		house.bannerObj = Go("Banner", ads.AltivAds, false);
		house.banner = house.bannerObj.AddComponent<Image>();
		house.interstitialObjPortrait = Go("Portrait", ads.AltivAds, false);
		house.interstitialPortrait = house.interstitialObjPortrait.AddComponent<Image>();
		house.interstitialObjLandscape = Go("Landscape", ads.AltivAds, false);
		house.interstitialLandscape = house.interstitialObjLandscape.AddComponent<Image>();
		ads.PlaytemObj = Go("Playtem", ads.gameObject, false);
		Add<AssetLoader>("AssetLoader");

		// The level: events, scenario (Oficinas), results panel, HUD.
		Add<EventManager>("EventManager");
		Add<Scenario>("Scenario");
		// The panel stays inactive, so the Text components added under it are not woken until it
		// is shown; these five labels are what Main reads back at the end.
		var end = Go("LevelEndPanel", null, false);
		var results = end.AddComponent<LevelEndPanel>();
		results.totalShots = Add<Text>("Shots", end);
		results.headShots = Add<Text>("HeadShots", end);
		results.accuracy = Add<Text>("Accuracy", end);
		results.levelScore = Add<Text>("Score", end);
		results.timeToComplete = Add<Text>("Time", end);
		// The HUD is filled while inactive and switched on only at the SetActive(true) below, so
		// GameUI wakes with every reference already assigned.
		var hud = Go("HUD", null, false);
		var ui = hud.AddComponent<GameUI>();
		ui.gameCanvas = hud.AddComponent<Canvas>();
		ui.levelEndPanel = end;
		ui.pauseMenu = Go("PauseMenu", hud);
		ui.loadLevelPanel = Go("LoadLevelPanel", hud);
		ui.optionsPanel = Go("OptionsPanel", hud);
		ui.weaponsSelectionPanel = Go("WeaponsSelection", hud);
		ui.fireButton = Add<Button>("Fire", hud);
		// The firing loop below presses Fire through this listener rather than calling ShotEvent
		// itself.
		ui.fireButton.onClick.AddListener(ui.ShotEvent);
		ui.pointerImg = Add<Image>("Pointer", hud);
		ui.shotBlood = Add<Image>("ShotBlood", hud);
		// Turned off while the HUD is still inactive, so the blink effect is not enabled when the
		// HUD comes on.
		ui.shotBlood.gameObject.AddComponent<BlinkingFX>().enabled = false;
		ui.messages = Add<Text>("Messages", hud);
		ui.bulletsInfo = Add<Text>("Bullets", hud);
		ui.scoreLabel = Add<Text>("Score", hud);
		ui.timeLabel = Add<Text>("Time", hud);
		ui.timeLabel.gameObject.AddComponent<TimerCountdown>();
		ui.lifeBar = Add<Slider>("LifeBar", hud);
		ui.lifeBar.value = 100;
		var stick = Add<Image>("Joystick", hud).gameObject.AddComponent<VirtualJoystick>();
		stick.gameCanvas = ui.gameCanvas;
		Add<Image>("Knob", stick.gameObject);
		// The weapon is a plain object, not a component; the selection entry below carries it.
		var gun = new Weapon { weaponName = "Pistol", wpType = Weapon.WeaponType.Gun, precission = 60, damage = 25, range = 50, bulletsPerLoad = 12, shotsPerSecond = 2 };
		var choice = Add<WeaponSelectionReader>("Weapon0", ui.weaponsSelectionPanel);
		choice.thisElement = gun;
		choice.selectedPanel = Go("Selected", choice.gameObject, false);
		Go("Locked", choice.gameObject);
		hud.SetActive(true);

		// The transitions camera, then the player with its main camera (aiming) and weapon camera.
		var intro = Add<IntroToNP>("TransitionsCamera");
		intro.gameObject.AddComponent<Camera>();
		// The player stays inactive until its cameras, stand and crouch anchors and layer mask are
		// assigned.
		var body = Go("Player", null, false);
		var player = body.AddComponent<Player>();
		var feet = body.AddComponent<BoxCollider>();
		// The tag goes on the collider, which is the argument passed with OnTriggerEnter to the
		// route points later.
		feet.tag = "Player";
		player.playerAnim = body.AddComponent<Animator>();
		player.weaponCam = Go("WeaponCamera", body, false);
		player.weaponCam.AddComponent<Camera>();
		var eye = Go("MainCamera", body);
		eye.transform.localPosition = new Vector3(0, 1.6f, 0);
		eye.AddComponent<Camera>().tag = "MainCamera";
		var aim = eye.AddComponent<CameraRotation>();
		aim.standtrf = Go("Stand", body).transform;
		aim.crouchTrf = Go("Crouch", body).transform;
		aim.crouchTrf.localPosition = new Vector3(0, 0.8f, 0);
		// With this host's layer table, Zombies is the first unknown name and gets layer 8, so the
		// mask is 1 << 8 = 256; the zombie's hit boxes below take the same layer.
		aim.layersIncluded = 1 << LayerMask.NameToLayer("Zombies");
		body.SetActive(true);

		// One zombie (a thrower) 10 m from the first point, 20 degrees to its right.
		var zmb = Go("Zombie", null, false);
		// From the first point at (0, 0, 10), 10 m at 20 degrees gives x = 10 · sin 20° ≈ 3.42 and
		// z = 10 + 10 · cos 20° ≈ 10 + 9.40 = 19.4.
		zmb.transform.position = new Vector3(3.42f, 0, 19.4f);
		var zombie = zmb.AddComponent<Zombie>();
		zombie.zType = Zombie.ZombieType.Thrower;
		zombie.lifePoints = 100;
		zmb.AddComponent<AudioSource>();
		var zAnim = zmb.AddComponent<Animator>();
		Go("RightHand", zmb);
		Add<SkinnedMeshRenderer>("Body", zmb);
		// Each tuple is a part name, the box's centre height and its height; the Head box, 0.4 m
		// tall centred at 1.6, spans 1.4 to 1.8 m.
		foreach (var (part, y, h) in new[] { ("Head", 1.6f, 0.4f), ("Spine", 1f, 0.8f), ("Legs", 0.3f, 0.6f) }) {
			var box = Add<BoxCollider>(part, zmb);
			box.size = new Vector3(0.5f, h, 0.5f);
			box.transform.localPosition = new Vector3(0, y, 0);
			box.gameObject.layer = LayerMask.NameToLayer("Zombies");
			box.gameObject.AddComponent<CollidersEvents>();
		}

		// The route: a point holding the zombie, then the end of the level.
		var route = Go("NavPoints").AddComponent<NavPoints>();
		// Point appends to this list, so it must exist before the first Point call.
		route.navPoints = new List<Transform>();
		var first = Point(route, "Point1", new Vector3(0, 0, 10), new List<Zombie> { zombie });
		var last = Point(route, "EndOfLevel", new Vector3(0, 0, 30), new List<Zombie>());
		last.tag = "EndOfLevel";
		// Both points are activated only after both exist.
		first.gameObject.SetActive(true);
		last.gameObject.SetActive(true);
		// StageManager is created last and active, so the fields below are set after its Awake but
		// before its Start at the first host step.
		var stage = Add<StageManager>("StageManager");
		stage.endOfLevel = end;
		stage.transitionsCamera = intro;
		stage.navPointZombies = new List<Zombie>();
		stage.activeZombies = new List<Zombie>();

		// Play: choose the weapon, fly to the point, arrive, aim, shoot until the zombie dies.
		Host.Run(1);
		choice.WeaponSelected();
		Host.Run(10); // GameUI hands the weapon over after 1 s; the cameras fly and turn to the point
		// Stands in for the player's collider entering the point's trigger; every script on the
		// point receives OnTriggerEnter with feet as its argument.
		first.gameObject.SendMessage("OnTriggerEnter", feet);
		Host.Run(0.1f);
		// The horizontal axis is held at full for 2 s (100 steps of 0.02 s) to aim, then released.
		Input.SetAxis("Horizontal", 1);
		Host.Run(2);
		Input.SetAxis("Horizontal", 0);
		// Stops once the zombie's life reaches zero or the HUD's bullet count runs out, pressing
		// Fire every 0.6 s (30 steps).
		while (zombie.lifePoints > 0 && ui.currentBullets > 0) {
			ui.fireButton.onClick.Invoke();
			Host.Run(0.6f);
		}
		// Waits at most 10 s, 500 steps of 0.02 s, for the zombie's Animator to set Death.
		for (float t = 0; t < 10 && !zAnim.GetBool("Death"); t += 0.02f) Host.Step(0.02f);
		zombie.gameObject.SendMessage("DeathComplete"); // the death animation's event
		Host.Run(9); // the route moves on to the end point
		last.gameObject.SendMessage("OnTriggerEnter", feet);
		Host.Run(1);

		Console.WriteLine("weapon: " + ui.GetWeaponSelected().weaponName + ", bullets left: " + ui.bulletsInfo.text);
		Console.WriteLine("shots: " + results.totalShots.text + ", score: " + results.levelScore.text + ", head shots: " + results.headShots.text
			+ ", accuracy: " + results.accuracy.text + ", time left: " + results.timeToComplete.text + " s");
		// Gives 0 if the key was never written.
		Console.WriteLine("coins granted: " + PlayerPrefs.GetInt("PlayerCoins", 0));
		// A scene load queued through Application.LoadLevel takes effect at the start of the next
		// Step, so one step runs before the scene name is read.
		results.ButtonSelected("Continue");
		Host.Step(0.02f);
		Console.WriteLine("next scene: " + Application.loadedLevelName);
	}
}
