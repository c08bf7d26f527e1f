/*
 * Builds one story level by hand and drives it frame by frame. Level creates the HUD, timer,
 * joystick, player with gun and cameras, zombies, a two-point route, the intro camera and the
 * stage, and stores them in fields that Play, Aim and Shoot then use, so Level must run first in
 * each test. Triggers and animation events are faked with SendMessage (OnTriggerEnter,
 * DeathComplete, ThrowEvent). Host.Step and Host.Run supply the time that timers, tweens and fades
 * need.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The story level: HUD, main camera with its joystick, the player, a route of one point with its zombies and an end point.
public class LevelTests : SceneTest {
	GameUI ui;
	CameraRotation cr;
	Player player;
	StageManager stage;
	NavPoint np, end;
	IntroToNP intro;
	VirtualJoystick stick;
	Light flash;
	Zombie z;
	/// <summary>
	/// xUnit makes a new instance for each test, so the zombie list and weapon start fresh; a
	/// theory that edits wp changes only its own run.
	/// </summary>
	readonly List<Zombie> zs = new List<Zombie>();
	/// <summary>
	/// Numbers used below: damage 40 takes a 100-point zombie to 60, and a load of 5 shows "4/5"
	/// after one shot.
	/// </summary>
	readonly Weapon wp = new Weapon { weaponId = 1, damage = 40, range = 50, bulletsPerLoad = 5, shotsPerSecond = 2 };
	Collider body => player.GetComponent<Collider>();

	static NavPoint Point(string name, GameObject parent) {
		// Made inactive so the lists exist before the NavPoint wakes; the BoxCollider gives it a
		// volume for OnTriggerEnter.
		var g = Make(name, parent, false);
		g.AddComponent<BoxCollider>();
		var p = g.AddComponent<NavPoint>();
		p.areaZombies = new List<Zombie>();
		p.stoppers = new List<ZombieTrigger>();
		return p;
	}

	// A zombie, inactive, with its hit zones, hand and body, at x on the line 10 m ahead.
	static Zombie Zmb(Zombie.ZombieType type, float x, GameObject parent = null) {
		var g = Make("Zombie", parent, false);
		g.transform.position = new Vector3(x, 0, 10);
		g.AddComponent<Animator>();
		g.AddComponent<AudioSource>();
		Make<SkinnedMeshRenderer>("Body", g);
		Make("RightHand", g);
		// Hit zones are 0.4 m boxes at 1.7, 1.2 and 0.5 m on the Zombies layer, which the camera's
		// ray mask includes. The head at 1.7 m matches the camera height, so a zombie standing at
		// y 0 already has its head under the crosshair.
		foreach (var (part, y) in new[] { ("Head", 1.7f), ("Spine", 1.2f), ("LeftLeg", 0.5f) }) {
			var c = Make<BoxCollider>(part, g);
			c.size = new Vector3(0.4f, 0.4f, 0.4f);
			c.transform.localPosition = new Vector3(0, y, 0);
			c.gameObject.layer = LayerMask.NameToLayer("Zombies");
			c.gameObject.AddComponent<CollidersEvents>();
		}
		var zz = g.AddComponent<Zombie>();
		zz.readZType = type;
		zz.lifePoints = 100;
		return zz;
	}

	/// <summary>
	/// limit becomes the first point's simultaneousLimit. Each type adds one zombie at x = 0, 2, 4
	/// and so on, so zs[0] stands straight ahead.
	/// </summary>
	void Level(int limit = 1, params Zombie.ZombieType[] types) {
		Make<EventManager>("EventManager");
		ui = Hud(100);
		Make<Text>("Timer").gameObject.AddComponent<TimerCountdown>();
		var jg = Make<Image>("Joystick").gameObject;
		Make<Image>("Knob", jg);
		stick = jg.AddComponent<VirtualJoystick>();
		stick.gameCanvas = ui.gameCanvas;

		// The player starts at z = -5, behind the route, so Play's wait must cover the move to the
		// point.
		var pg = Make("Player", null, false);
		pg.transform.position = new Vector3(0, 0, -5);
		pg.transform.tag = "Player";
		pg.AddComponent<BoxCollider>();
		player = pg.AddComponent<Player>();
		player.playerAnim = pg.AddComponent<Animator>();
		player.weaponActive = wp;
		player.weaponCam = Make("WeaponCam", pg);
		var gun = Make("Gun", player.weaponCam, false);
		gun.AddComponent<ParticleSystem>();
		flash = Make<Light>("Flash", gun);
		flash.enabled = false;
		flash.gameObject.AddComponent<AudioSource>();
		gun.AddComponent<FireArms>().weaponId = wp.weaponId;
		gun.SetActive(true);
		// The main camera sits 1.7 m up as a child of the player. Stand and Crouch are its target
		// heights, with Crouch at 1 m, as J12 checks.
		var cg = Make("MainCamera", pg, false);
		cg.transform.localPosition = new Vector3(0, 1.7f, 0);
		cg.transform.tag = "MainCamera";
		cg.AddComponent<Camera>();
		cr = cg.AddComponent<CameraRotation>();
		cr.standtrf = Make("Stand", pg).transform;
		cr.crouchTrf = Make("Crouch", pg).transform;
		cr.crouchTrf.localPosition = new Vector3(0, 1, 0);
		// The ray mask holds only the Zombies layer, so shots and the pointer colour react to the
		// hit zones.
		cr.layersIncluded = 1 << LayerMask.NameToLayer("Zombies");
		cg.AddComponent<HeadBobber>();
		cg.SetActive(true);
		pg.SetActive(true);

		var zp = Make<ZombiesParent>("Zombies").gameObject;
		for (int i = 0; i < types.Length; i++) zs.Add(Zmb(types[i], 2 * i, zp));
		z = zs.Count > 0 ? zs[0] : null;
		var route = Make("Route", null, false);
		np = Point("Point", route);
		np.areaZombies.AddRange(zs);
		np.simultaneousLimit = limit;
		end = Point("End", route);
		end.transform.tag = "EndOfLevel";
		// The end point, 20 m ahead, stays hidden until the first point's zombies are dead (J9).
		end.transform.position = new Vector3(0, 0, 20);
		np.gameObject.SetActive(true);
		end.gameObject.SetActive(true);
		// Route order: the first point, then the end.
		route.AddComponent<NavPoints>().navPoints = new List<Transform> { np.transform, end.transform };
		route.SetActive(true);
		intro = Make<IntroToNP>("TransitionsCamera");
		// The transition camera starts high and behind; J9 expects it at the point and hidden
		// after 10 s.
		intro.transform.position = new Vector3(0, 10, -10);
		var sg = Make("Stage", null, false);
		stage = sg.AddComponent<StageManager>();
		// The end panel starts inactive; reaching the end point is what shows it.
		stage.endOfLevel = Make("EndOfLevelPanel", null, false);
		stage.navPointZombies = new List<Zombie>();
		stage.activeZombies = new List<Zombie>();
		sg.SetActive(true);
	}

	// The player picks the weapon, the camera flies to the point, the player walks in and its zombies come.
	void Play() {
		EventManager.OnWeaponSelectedEvent(wp);
		Host.Run(10);
		// Fakes the player walking into the point's trigger.
		np.gameObject.SendMessage("OnTriggerEnter", body);
		Host.Run(5);
	}

	// Puts the named part of zombie z under the crosshair (the camera at 1.7 m looking ahead).
	void Aim(string part) {
		// Raises the part to camera height: for Spine at 1.2 m the zombie moves to y = 0.5, which
		// puts the spine at 1.7 m.
		z.transform.position = new Vector3(0, 1.7f - z.transform.Find(part).localPosition.y, 10);
	}

	void Shoot() {
		// One shot plus one 0.02 s frame, which also counts toward the weapon's rate limit.
		ui.ShotEvent();
		Host.Step(0.02f);
	}

	static float Yaw(Component c) {
		// Maps Unity's 0 to 360 angles to -180 to 180, so a small turn that reads 350 becomes -10.
		float y = c.transform.localEulerAngles.y;
		return y > 180 ? y - 360 : y;
	}

	static void Near(Vector3 expected, Vector3 actual) {
		// 1 cm tolerance; the message prints both vectors when the check fails.
		Assert.True((expected - actual).magnitude < 0.01f, expected.x + "," + expected.y + "," + expected.z + " != " + actual.x + "," + actual.y + "," + actual.z);
	}

	[Fact]
	public void J9_StoryLevelFliesToPointSpawnsZombiesAndEnds() {
		Level(1, Zombie.ZombieType.None, Zombie.ZombieType.None);
		// A zombie outside the Zombies parent is moved under it and switched off at start.
		var stray = Zmb(Zombie.ZombieType.None, 5);
		stray.gameObject.SetActive(true);
		Host.Step(0.02f);
		Assert.Equal("Zombies", stray.transform.parent.name);
		Assert.False(stray.gameObject.activeInHierarchy);
		EventManager.OnWeaponSelectedEvent(wp);
		Host.Run(10);
		// After 10 s the transition camera has reached the point and is gone, the player stands
		// there, and the end is still hidden.
		Near(np.transform.position, intro.transform.position);
		Assert.False(intro.gameObject.activeInHierarchy);
		Near(np.transform.position, player.transform.position);
		Assert.False(end.gameObject.activeInHierarchy);
		np.gameObject.SendMessage("OnTriggerEnter", body);
		Host.Run(1.01f);
		// Two zombies give the point 40 s (20 per zombie, as in the last theory), so one second
		// in, the timer reads 39.
		Assert.Equal("39", TimerCountdown.instance.GetComponent<Text>().text);
		Assert.True(zs[0].gameObject.activeInHierarchy);
		// With limit 1, the second zombie waits for the first one's DeathComplete.
		Assert.False(zs[1].gameObject.activeInHierarchy);
		zs[0].gameObject.SendMessage("DeathComplete");
		Assert.True(zs[1].gameObject.activeInHierarchy);
		zs[1].gameObject.SendMessage("DeathComplete");
		// Once both are dead the end appears and the player is moved to it. Touching it shows the
		// end panel and hides the HUD and the weapon camera.
		Assert.True(end.gameObject.activeInHierarchy);
		Near(end.transform.position, player.transform.position);
		end.gameObject.SendMessage("OnTriggerEnter", body);
		Assert.True(stage.endOfLevel.activeInHierarchy);
		Assert.False(ui.gameObject.activeInHierarchy);
		Assert.False(player.weaponCam.activeInHierarchy);
	}

	[Fact]
	public void J10_ShotUsesBulletHitsZombieHeadAndScores() {
		Level(1, Zombie.ZombieType.None);
		Play();
		Host.Step(0.02f);
		// The crosshair is red because the zombie's head is already under it.
		Assert.Equal(Color.red, ui.pointerImg.color);
		Shoot();
		Assert.Equal("4/5", ui.bulletsInfo.text);
		Assert.True(flash.enabled);
		// A head shot on a None zombie scores 100 and takes 40 of its 100 points.
		Assert.Equal(100, ui.score);
		Assert.Equal(1, ui.headShotCount);
		Assert.Equal(60, z.lifePoints);
		Assert.True(player.playerAnim.GetBool("Shot"));
	}

	/// <summary>
	/// With 4 shots per second the gap is 0.25 s. A 0.2 s wait plus Shoot's 0.02 s frame is too
	/// soon, so only one shot counts (4/5); 0.3 s lets both through (3/5). A one-bullet load is
	/// empty after the first shot, so the second asks for RELOAD.
	/// </summary>
	[Theory]
	[InlineData(5, 0.2f, "4/5", "")]
	[InlineData(5, 0.3f, "3/5", "")]
	[InlineData(1, 0.3f, "0/1", "RELOAD")]
	public void ShotsWaitForTheWeaponRateAndEmptyMagazineAsksReload(int load, float wait, string bullets, string message) {
		wp.bulletsPerLoad = load;
		wp.shotsPerSecond = 4;
		Level(1, Zombie.ZombieType.None);
		Play();
		Shoot();
		Host.Run(wait);
		Shoot();
		Assert.Equal(bullets, ui.bulletsInfo.text);
		Assert.Equal(message, ui.messages.text);
	}

	/// <summary>
	/// A Thrower scores 200 for the head, 20 for the torso and 50 for the legs, and only the zone
	/// hit is counted.
	/// </summary>
	[Theory]
	[InlineData("Head", 0, 200)]
	[InlineData("Spine", 1, 20)]
	[InlineData("LeftLeg", 2, 50)]
	public void ZombieScoresHeadTorsoAndLegs(string part, int zone, int score) {
		Level(1, Zombie.ZombieType.Thrower);
		Play();
		Aim(part);
		Shoot();
		var counts = new int[3];
		counts[zone] = 1;
		Assert.Equal(counts, new[] { ui.headShotCount, ui.torsoShotCount, ui.legsShotCount });
		Assert.Equal(score, ui.score);
	}

	[Fact]
	public void J11_ZombiesWalkStopAttackThrowAndDie() {
		// Limit 2 lets the Hitter and the Thrower come at once.
		Level(2, Zombie.ZombieType.Hitter, Zombie.ZombieType.Thrower);
		var anim = z.GetComponent<Animator>();
		anim.SetBool("Move", false);
		z.gameObject.AddComponent<HashIDs>();
		var muzzle = Make<Light>("Muzzle", z.gameObject);
		muzzle.enabled = false;
		muzzle.gameObject.AddComponent<ZombieFire>();
		var stopper = Make<ZombieTrigger>("Stopper", np.gameObject);
		np.stoppers.Add(stopper);
		var axe = Make("Axe", zs[1].transform.Find("RightHand").gameObject);
		axe.AddComponent<Renderer>();
		axe.AddComponent<AudioSource>();
		axe.AddComponent<Rigidbody>().isKinematic = true;
		var turn = axe.AddComponent<AutoRotation>();
		turn.enabled = false;
		turn.initialEulerAngles = new Vector3(0, 90, 0);
		Play();
		Assert.Contains("Parameter Move", Log);
		Assert.True(anim.GetBool("Move"));
		Assert.False(zs[1].GetComponent<Animator>().GetBool("Move"));
		anim.Play("Base.Idle");
		// A stopper with its initial zTypeAffected lets the Hitter keep walking; once it targets
		// Hitter, the same touch stops it and starts the attack.
		stopper.gameObject.SendMessage("OnTriggerEnter", z.GetComponentInChildren<Collider>());
		Assert.True(anim.GetBool("Move"));
		stopper.zTypeAffected = Zombie.ZombieType.Hitter;
		stopper.gameObject.SendMessage("OnTriggerEnter", z.GetComponentInChildren<Collider>());
		Assert.False(anim.GetBool("Move"));
		Assert.True(anim.GetBool("Attack"));
		// Fires the muzzle up to 50 times, 0.6 s apart, until one shot lands and takes the life
		// from 100 to 99.
		for (int i = 0; i < 50 && ui.lifeBar.value == 100; i++) {
			z.gameObject.SendMessage("ActivateShotFX");
			Assert.True(muzzle.enabled);
			Host.Run(0.6f);
		}
		Assert.Equal(99, ui.lifeBar.value);
		GameObject thrown = null;
		// Each round makes the previous axe collide, steps a frame and throws again. It stops when
		// the warning alert shows or after 50 rounds; thrown holds the latest copy, found by
		// Unity's "(Clone)" suffix.
		for (int i = 0; i < 50 && !ui.warningAlert.enabled; i++) {
			if (thrown) thrown.SendMessage("OnCollisionEnter");
			Host.Step(0.02f);
			zs[1].gameObject.SendMessage("ThrowEvent");
			thrown = GameObject.Find("Axe(Clone)");
		}
		// The copy keeps AutoRotation's 90° start, spins from frame to frame and is no longer
		// kinematic; hitting the player costs one more point.
		Assert.Equal(90, thrown.transform.localEulerAngles.y, 1);
		var spin = thrown.transform.rotation;
		Host.Step(0.02f);
		Assert.NotEqual(spin, thrown.transform.rotation);
		Assert.False(thrown.GetComponent<Rigidbody>().isKinematic);
		thrown.SendMessage("OnCollisionEnter");
		Assert.Equal(98, ui.lifeBar.value);
		// A mission stopper touched by the Thrower makes it attack too.
		var zmb = Make<ZombieMissionStopper>("MissionStopper");
		zs[1].GetComponent<Animator>().Play("Base.Idle");
		zmb.gameObject.SendMessage("OnTriggerEnter", zs[1].GetComponentInChildren<Collider>());
		Assert.True(zs[1].GetComponent<Animator>().GetBool("Attack"));
		// At 0 life the Hitter plays Death within 3.1 s. DeathComplete logs the kill and disables
		// its first collider; its renderer goes off about 0.2 s later and the object within
		// another 1.5 s.
		z.lifePoints = 0;
		Host.Run(3.1f);
		Assert.True(anim.GetBool("Death"));
		z.gameObject.SendMessage("DeathComplete");
		Assert.Contains("Kills Zombie Hitter", Log);
		Assert.False(z.GetComponentInChildren<Collider>().enabled);
		Host.Run(0.21f);
		Assert.False(z.GetComponentInChildren<Renderer>().enabled);
		Host.Run(1.5f);
		Assert.False(z.gameObject.activeInHierarchy);
	}

	[Fact]
	public void J12_CrouchLowersCameraLocksAndShieldsStandRestores() {
		Level(1, Zombie.ZombieType.None);
		Play();
		Shoot();
		// Crouching does several things over 0.5 s. It lowers the camera to the Crouch height,
		// locks fire and refills the magazine from 4/5 to 5/5. It also ignores the Horizontal axis
		// (yaw stays 0) and blocks a 10-point attack.
		ui.CrouchButton();
		Input.SetAxis("Horizontal", 1);
		Host.Run(0.5f);
		Assert.Equal(1, cr.transform.localPosition.y, 3);
		Assert.False(ui.fireButton.interactable);
		Assert.True(player.isCrouched);
		Assert.Equal("5/5", ui.bulletsInfo.text);
		Assert.Equal(0, Yaw(cr), 3);
		EventManager.OnZombieAttacksEvent(10);
		Assert.Equal(100, ui.lifeBar.value);
		// Standing undoes each of these: height back to 1.7, fire on, the held axis now turns the
		// camera, and the same attack costs 10.
		ui.StandButton();
		Host.Run(0.5f);
		Assert.Equal(1.7f, cr.transform.localPosition.y, 3);
		Assert.True(ui.fireButton.interactable);
		Assert.False(player.isCrouched);
		Assert.True(Yaw(cr) > 1);
		EventManager.OnZombieAttacksEvent(10);
		Assert.Equal(90, ui.lifeBar.value);
	}

	[Fact]
	public void J13_StickTurnsViewTouchPansZoomsAndAgentFollowsRootMotion() {
		// With Sensibility 30, the stick held for a second and released ends at a 30° yaw.
		PlayerPrefs.SetFloat("Sensibility", 30);
		Level();
		cr.gameObject.AddComponent<TouchCamera>();
		var cam = cr.GetComponent<Camera>();
		var from = cr.transform.position;
		// A one-finger drag of 60 px upward lowers the camera by 1 m.
		foreach (var y in new[] { 100, 160 }) {
			Input.SetTouches(new Vector2(100, y));
			Host.Step(0.02f);
		}
		Near(from + new Vector3(0, -1, 0), cr.transform.position);
		// Two fingers 200 px apart move to 100 px apart and turn a quarter, so orthographicSize
		// ends at 10 and the z angle at 270.
		Input.SetTouches(new Vector2(300, 300), new Vector2(500, 300));
		Host.Step(0.02f);
		Input.SetTouches(new Vector2(400, 250), new Vector2(400, 350));
		Host.Step(0.02f);
		Assert.Equal(10, cam.orthographicSize, 3);
		Assert.Equal(270, cr.transform.localEulerAngles.z, 1);
		Input.SetTouches();
		// Fires the camera animation toward the point and waits it out before the stick is used.
		EventManager.CameraAnimationOnEvent(np.transform);
		Host.Run(1.1f);
		var e = new PointerEventData { position = new Vector2(50, 0) };
		// A press at x 50 puts the knob at 20 on x; releasing returns it to the centre.
		stick.OnPointerDown(e);
		Near(new Vector3(20, 0, 0), stick.transform.GetChild(0).GetComponent<Image>().rectTransform.anchoredPosition);
		Host.Run(1);
		stick.OnPointerUp(e);
		Host.Run(1);
		Assert.Equal(30, Yaw(cr), 0);
		Near(Vector3.zero, stick.transform.GetChild(0).GetComponent<Image>().rectTransform.anchoredPosition);
		// On a 1600 by 1200 canvas, a press at (100, 50) moves the stick to (200, 100).
		ui.gameCanvas.GetComponent<RectTransform>().sizeDelta = new Vector2(1600, 1200);
		var reloc = Make<RelocateJoystick>("StickArea");
		reloc.gameCanvas = ui.gameCanvas;
		reloc.stickParent = stick.gameObject;
		Host.Step(0.02f);
		reloc.OnPointerDown(new PointerEventData { position = new Vector2(100, 50), pressEventCamera = cam });
		Near(new Vector3(200, 100, 0), stick.transform.position);
		var walker = Make<LocomotionSimpleAgent>("Walker");
		var look = walker.gameObject.AddComponent<LookAt>();
		var agent = walker.GetComponent<NavMeshAgent>();
		// The agent steers toward z = 5 and predicts y = 0.3. After OnAnimatorMove the walker
		// takes x and z from root motion (0.5 and 1) and y from the agent. The look target becomes
		// (0, 0, 6) and updatePosition is off.
		agent.steeringTarget = new Vector3(0, 0, 5);
		agent.nextPosition = new Vector3(0.1f, 0.3f, 0);
		Host.Step(0.02f);
		walker.GetComponent<Animator>().rootPosition = new Vector3(0.5f, 2, 1);
		walker.gameObject.SendMessage("OnAnimatorMove");
		Assert.False(agent.updatePosition);
		Near(new Vector3(0, 0, 6), look.lookAtTargetPosition);
		Near(new Vector3(0.5f, 0.3f, 1), walker.transform.position);
	}

	[Fact]
	public void J15_PointCountdownEndsInTimeOutAndChronometerCountsUp() {
		Level(1, Zombie.ZombieType.None);
		var timer = TimerCountdown.instance;
		var label = timer.GetComponent<Text>();
		// The chronometer counts up and reads 2 after 2.01 s. Entering the one-zombie point starts
		// a 20 s countdown that shows 19 after a second, and TimeOut loads between 19.51 s and
		// 20.51 s.
		timer.StartChronometer();
		Host.Run(2.01f);
		Assert.Equal("2", label.text);
		np.gameObject.SendMessage("OnTriggerEnter", body);
		Host.Run(1.01f);
		Assert.Equal("19", label.text);
		Host.Run(18.5f);
		Assert.NotEqual("TimeOut", Application.loadedLevelName);
		Host.Run(1);
		Assert.Equal("TimeOut", Application.loadedLevelName);
	}

	[Fact]
	public void CountdownStopsAtTheEndOfTheLevel() {
		Level(1, Zombie.ZombieType.None);
		Play();
		// Once the level ends the countdown stops, so a minute later TimeOut still has not loaded.
		z.gameObject.SendMessage("DeathComplete");
		end.gameObject.SendMessage("OnTriggerEnter", body);
		Host.Run(60);
		Assert.True(stage.endOfLevel.activeInHierarchy);
		Assert.NotEqual("TimeOut", Application.loadedLevelName);
	}

	/// <summary>
	/// Each row gives the starting tag, zombie count and limit, then the expected tag, limit and
	/// time; timeToComplete is set to 7 first. Plain points get 20 s per zombie, and limit 0
	/// becomes 1. Respawn becomes Untagged and BossLocation gets limit 1 and 300 s. A point with no
	/// zombies becomes NoEnemies with 0, and EndOfLevel keeps 7.
	/// </summary>
	[Theory]
	[InlineData("Untagged", 2, 0, "Untagged", 1, 40)]
	[InlineData("Respawn", 2, 2, "Untagged", 2, 40)]
	[InlineData("BossLocation", 1, 3, "BossLocation", 1, 300)]
	[InlineData("Untagged", 0, 0, "NoEnemies", 0, 0)]
	[InlineData("EndOfLevel", 0, 0, "EndOfLevel", 0, 7)]
	public void NavPointSetsLimitTimeAndTagAndEndPointEndsOnAnyCollider(string tag, int zombies, int limit, string newTag, int newLimit, int time) {
		Level();
		var p = Point("P", null);
		p.transform.tag = tag;
		p.simultaneousLimit = limit;
		p.timeToComplete = 7;
		for (int i = 0; i < zombies; i++) p.areaZombies.Add(Zmb(Zombie.ZombieType.None, 0));
		p.gameObject.SetActive(true);
		Host.Step(0.02f);
		Assert.Equal(newTag, p.tag);
		Assert.Equal(newLimit, p.simultaneousLimit);
		Assert.Equal(time, p.timeToComplete);
		// Any collider, here a rock, entering an EndOfLevel point ends the level; other points
		// ignore it.
		p.gameObject.SendMessage("OnTriggerEnter", Make<BoxCollider>("Rock"));
		Assert.Equal(tag == "EndOfLevel", stage.endOfLevel.activeInHierarchy);
	}
}
