/*
 * Tests for the store, weapon choice, level results and mission flow, each driven through real
 * components on objects built by Add. Add fills a component's empty public fields the way the
 * editor would, so scene builders only set what a test depends on. A test builds objects, often
 * steps the host so components start, calls buttons or fires EventManager events, then checks UI
 * text, active objects, PlayerPrefs and the captured console log. Coins and unlocks persist
 * through PlayerPrefs keys such as PlayerCoins and Arma_<id>.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreMissionTests : SceneTest {
	GameUI hud;
	Player ply;
	TimerCountdown timer;
	MissionStageManager stage;

	// T on a new object as the editor holds it: empty lists, UI parts and panels (off) as children.
	static T Add<T>(string name, Action<T> set = null, GameObject parent = null) where T : Component {
		// The object starts inactive, so the fields below and the set callback are all in place
		// before it is switched on.
		var go = Make(name, parent, false);
		var c = go.AddComponent<T>();
		foreach (var f in typeof(T).GetFields()) {
			var t = f.FieldType;
			if (f.GetValue(c) != null) continue;
			// Generic field types such as lists get a new empty instance.
			if (t.IsGenericType) f.SetValue(c, Activator.CreateInstance(t));
			else if (t == typeof(GameObject)) f.SetValue(c, Make(f.Name, go, false));
			else if (t.Assembly == typeof(Text).Assembly && typeof(Component).IsAssignableFrom(t)) {
				var ch = Make(f.Name, go);
				// A Transform field takes the child's own transform, because a second Transform
				// cannot be added; any other component type is added through the generic
				// AddComponent method built for that type.
				f.SetValue(c, t == typeof(Transform) ? ch.transform : typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t).Invoke(ch, null));
				// Each ToggleGroup gets ten Toggle children, so J7 can count how many are on for a
				// stat such as precission.
				for (int i = 0; t == typeof(ToggleGroup) && i < 10; i++) Make<Toggle>("t", ch);
			}
		}
		// set runs after the reflective fill, so it can replace a generated field, as Shelf does
		// with agreePanel.
		set?.Invoke(c);
		go.SetActive(true);
		return c;
	}

	static Weapon Gun(int id, Weapon.WeaponType type = Weapon.WeaponType.Rifle, int price = 0) {
		// bulletsPerLoad is 10 + id, so Gun(2) holds 12 bullets, which J8 checks as "12/12".
		return new Weapon { weaponId = id, weaponName = "W" + id, wpType = type, precission = 50, damage = 30, range = 20, bulletsPerLoad = 10 + id, price = price };
	}

	static GameObject Zmb(string name) {
		var z = Make(name, null, false);
		z.AddComponent<Animator>();
		z.AddComponent<SkinnedMeshRenderer>();
		Make("RightHand", z);
		// The Zombie is added last, after the Animator, mesh renderer and RightHand child it sits
		// beside.
		z.AddComponent<Zombie>();
		return z;
	}

	static Mission Hunt(int n, int ratio) {
		// The spawn tests expect a pool of n targets plus n × ratio fillers: Hunt(2, 1) at one
		// point gives 4 zombies, and Hunt(3, 2) across two points gives 9.
		return new Mission { name = "Hunt", missionType = Mission.MissionClasses.KillTarget, targetPrefab = Zmb("Target"), targetNumber = n, targetRatio = ratio, mixWith = new[] { Zmb("Filler") }, reward = 500 };
	}

	void Level() {
		Make<EventManager>("EventManager");
		hud = Add<GameUI>("HUD");
		ply = Add<Player>("Player");
		// The timer's object also carries a Text.
		timer = Add<TimerCountdown>("Timer", t => t.gameObject.AddComponent<Text>());
		// missionPoint was generated by Add as a child transform; J8 expects the player to be
		// moved to this position.
		stage = Add<MissionStageManager>("Stage", s => s.missionPoint.position = new Vector3(5, 0, 9));
	}

	static MissionSpawner Spawner(int points, int max) {
		// Every spawn point gets the same maxSimultaneous limit.
		var pts = Enumerable.Range(0, points).Select(i => Add<MissionSpawnerPoint>("Point", p => p.maxSimultaneous = max).transform).ToArray();
		return Add<MissionSpawner>("Spawner", s => s.moSpawnPoints = pts);
	}

	static WeaponsElementReader Shelf(string name = "Shelf") {
		return Add<WeaponsElementReader>(name, s => s.agreePanel = Make("Agree", s.gameObject, false));
	}

	LevelEndPanel Results(int scenario, int shots) {
		Make<EventManager>("EventManager");
		Add<Scenario>("Scenario", s => s.scenarioName = (Scenario.ScenarioName)scenario);
		hud = Add<GameUI>("HUD", h => h.shots = shots);
		Add<StageManager>("StageManager");
		// reward is left null here, unlike J18's panel, where reward shows the mission's 500.
		return Add<LevelEndPanel>("End", e => e.reward = null);
	}

	[Fact]
	public void J7_StoreShowsWeaponsAndSellsAffordableOnes() {
		Ads();
		PlayerPrefs.SetInt("PlayerCoins", 1500);
		var w = new[] { Gun(0), Gun(1, price: 1000), Gun(2, price: 1200) };
		// This panel, named "Nombre", is made first and is expected to stay without a weapon.
		var header = Shelf("Nombre");
		var r = w.Select(_ => Shelf()).ToArray();
		var spare = Shelf();
		var store = Add<StoreUI>("Store", s => s.menuButton.name = "BtnMenu");
		var wm = Add<WeaponsManager>("WM", m => m.gameWeapons = w.ToList());
		Host.Step(0.02f);
		Assert.Same(wm, WeaponsManager.Instance);
		// The header takes no weapon; the panel left over stays hidden.
		Assert.Equal(new[] { "W0", "W1", "W2" }, r.Select(x => x.weaponName.text));
		Assert.False(spare.gameObject.activeInHierarchy);
		// A price of 0 shows an empty label and marks the weapon as already acquired.
		Assert.Equal(new[] { "", "1000", "1200" }, r.Select(x => x.weaponPrice.text));
		Assert.All(r, x => Assert.Equal(Color.white, x.weaponPrice.color));
		Assert.Equal(new[] { true, false, false }, r.Select(x => x.adquiredPanel.activeInHierarchy));
		Assert.Equal(5, r[0].precissionToggle.GetComponentsInChildren<Toggle>().Count(t => t.isOn));
		Assert.Equal("1500", store.dineros.text);
		r[1].AvailableWeapon();
		r[1].AdquireWeapon();
		Assert.True(r[1].agreePanel.activeInHierarchy && r[1].adquiredPanel.activeInHierarchy);
		// 1500 − 1000 leaves 500, and Arma_1 records the purchase.
		Assert.Equal(500, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.Equal(1, PlayerPrefs.GetInt("Arma_1"));
		Assert.Equal("500", store.dineros.text);
		// The second panel was handed 1500 too, but now 500 is all there is.
		r[2].AvailableWeapon();
		r[2].AdquireWeapon();
		// W2 costs 1200 and only 500 is left, so no panel opens, and the coins and Arma_2 are
		// unchanged.
		Assert.False(r[2].agreePanel.activeInHierarchy || r[2].adquiredPanel.activeInHierarchy);
		Assert.Equal(500, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.Equal(0, PlayerPrefs.GetInt("Arma_2"));
		store.menuButton.onClick.Invoke();
		Assert.True(store.loadingPanel.activeInHierarchy);
		Host.Step(0.02f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void StoreRefusesAWeaponWhenCoinsAreShort() {
		PlayerPrefs.SetInt("PlayerCoins", 999);
		var s = Shelf();
		Add<WeaponsManager>("WM", m => m.gameWeapons = new List<Weapon> { Gun(1, price: 1000) });
		Host.Step(0.02f);
		s.AvailableWeapon();
		s.AdquireWeapon();
		// 999 is one short of 1000, so the price turns red.
		Assert.Equal(Color.red, s.weaponPrice.color);
		Assert.False(s.agreePanel.activeInHierarchy || s.adquiredPanel.activeInHierarchy);
		Assert.Equal(999, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.Equal(0, PlayerPrefs.GetInt("Arma_1"));
	}

	[Fact]
	public void J8_ChosenWeaponGoesToModelPlayerStageAndMagazine() {
		Level();
		PlayerPrefs.SetInt("Arma_2", 1);
		var w = new[] { Gun(0, Weapon.WeaponType.Gun), Gun(1), Gun(2) };
		var r = w.Select(_ => Add<WeaponSelectionReader>("Card", c => c.lockedPanel = Make("Locked", c.gameObject))).ToArray();
		Add<WeaponSelectionManager>("WSM", m => { m.gameWeapons = w.ToList(); m.readersOnScreen = r.ToList(); });
		var models = w.Select(x => Add<FireArms>("Model", f => f.weaponId = x.weaponId)).ToArray();
		Host.Step(0.02f);
		Assert.Equal(new[] { "W0", "W1", "W2" }, r.Select(x => x.weaponName.text));
		// W0 costs nothing and W2 is unlocked by Arma_2, so only W1 shows its lock.
		Assert.Equal(new[] { false, true, false }, r.Select(x => x.lockedPanel.activeInHierarchy));
		r[2].WeaponSelected();
		Assert.True(r[2].selectedPanel.activeInHierarchy);
		// Another choice, then this one again, while the panel is still up.
		r[0].WeaponSelected();
		r[2].WeaponSelected();
		// Only the model for the last choice stays active.
		Assert.Equal(new[] { false, false, true }, models.Select(m => m.gameObject.activeInHierarchy));
		// Run for 1.1 seconds to let the selection panel finish.
		Host.Run(1.1f);
		Assert.Same(w[2], ply.weaponActive);
		Assert.True(ply.playerAnim.GetBool("IsRifle"));
		Assert.True(ply.weaponCam.activeInHierarchy);
		Assert.False(hud.weaponsSelectionPanel.activeInHierarchy);
		Assert.Equal(stage.missionPoint.position, ply.transform.position);
		Assert.Equal("12/12", hud.bulletsInfo.text);
	}

	[Fact]
	public void J17_ResultsShowTheLevelAndGrantItsCoins() {
		var p = Results(2, 4);
		hud.headShotCount = 2;
		hud.torsoShotCount = 1;
		hud.score = 300;
		hud.timeLabel.text = "42";
		PlayerPrefs.SetInt("PlayerCoins", 100);
		Host.Step(0.02f);
		// Accuracy is (2 head + 1 torso) / 4 shots = 75.00 %.
		Assert.Equal(new[] { "4", "2", "75.00 % ", "300", "42" }, new[] { p.totalShots, p.headShots, p.accuracy, p.levelScore, p.timeToComplete }.Select(t => t.text));
		Assert.Equal(2, PlayerPrefs.GetInt("LastScene"));
		// Scenario 2 grants 4000, so 100 becomes 4100; its achievement and leaderboard are
		// numbered one higher, stage 3.
		Assert.Equal(4100, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.Contains("UnlockAchievementById ACHIEVEMENT_ID_STAGE_3", Log);
		Assert.Contains("SubmitScoreById LEADERBOARD_ID_STAGE_3 300", Log);
		p.ButtonSelected("Continue");
		Host.Step(0.02f);
		Assert.Equal("Game_E4", Application.loadedLevelName);
		p.ButtonSelected("Menu");
		Host.Step(0.02f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(0, 2000, "Game_E2")]
	[InlineData(1, 3000, "Game_E3")]
	[InlineData(3, 5000, "Game_E1")]
	public void LevelEndGrantsCoinsByScenarioAndZeroAccuracyWithoutShots(int scenario, int coins, string next) {
		var p = Results(scenario, 0);
		Host.Step(0.02f);
		// With no shots, accuracy reads 0.00 % rather than failing on a division by zero.
		Assert.Equal("0.00 % ", p.accuracy.text);
		// No coins are set beforehand, so the stored total equals the grant: 2000 + 1000 ×
		// scenario. After scenario 3, Continue goes back to Game_E1.
		Assert.Equal(coins, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.Contains("ACHIEVEMENT_ID_STAGE_" + (scenario + 1), Log);
		p.ButtonSelected("Continue");
		Host.Step(0.02f);
		Assert.Equal(next, Application.loadedLevelName);
	}

	[Fact]
	public void J18_MissionRunsFromSlotToReward() {
		Level();
		var m = Hunt(2, 1);
		var slot = Add<MissionElementReader>("Slot", s => Make<Button>("Play", s.gameObject));
		var ui = Add<MissionUI>("MissionUI");
		var end = Add<LevelEndPanel>("End", null, ui.missionEndPanel);
		var sp = Spawner(1, 1);
		Add<MissionManager>("MM", x => x.gameMissions = new List<Mission> { m });
		// The slot shows the mission before any step, so missions are dealt as soon as
		// MissionManager is switched on.
		Assert.Equal(new[] { "Hunt", "500" }, new[] { slot.lblName.text, slot.lblRew.text });
		slot.GetComponentInChildren<Button>().onClick.Invoke();
		Host.Step(0.02f);
		Assert.True(ui.missionUICanvas.activeInHierarchy);
		var pool = sp.moSpawnPoints[0].GetComponentsInChildren<Zombie>(true);
		// Two targets plus two fillers at ratio 1, all pooled inactive under the single point.
		Assert.Equal(4, pool.Length);
		Assert.All(pool, z => Assert.False(z.gameObject.activeInHierarchy));
		// The weapon choice starts the mission; five seconds is enough for the first spawn.
		EventManager.OnWeaponSelectedEvent(Gun(0));
		Host.Run(5f);
		var dead = new List<Zombie>();
		while (!ui.missionEndPanel.activeInHierarchy) {
			// With a limit of one per point, exactly one live zombie is expected each time, so the
			// loop fails instead of spinning if none appears.
			var live = Assert.Single(pool, z => z.gameObject.activeInHierarchy && !dead.Contains(z));
			dead.Add(live);
			live.gameObject.SendMessage("DeathComplete");
		}
		// The time is read once the end panel is up; bestTime must match it after five more
		// seconds.
		int time = timer.currentTime;
		Host.Run(5f);
		Assert.StartsWith("Target", dead.Last().name);
		Assert.Equal(2, dead.Count(z => z.name.StartsWith("Target")));
		hud.score = 250;
		Host.Step(0.02f);
		Assert.Equal("500", end.reward.text);
		int coins = PlayerPrefs.GetInt("PlayerCoins");
		// Collecting adds the 500 reward and marks the mission completed and redeemed; the next
		// step loads MissionPlay.
		end.ButtonSelected("Cobrar");
		Assert.Equal(coins + 500, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.True(m.completed && m.redeemed);
		Assert.Equal(250, m.bestScore);
		Assert.True(time > 0);
		Assert.Equal(time, m.bestTime);
		Host.Step(0.02f);
		Assert.Equal("MissionPlay", Application.loadedLevelName);
	}

	// The first completion's time is recorded in J18.
	[Theory]
	[InlineData(500, 30, 500, 30)]
	[InlineData(100, 50, 300, 40)]
	public void CollectingKeepsTheBestScoreAndTime(int score, int time, int bestScore, int bestTime) {
		Level();
		// The hud reports 300 points in 40 seconds. The higher score and the lower time are kept:
		// 500/30 stays, while 100/50 becomes 300/40.
		var m = new Mission { completed = true, bestScore = score, bestTime = time };
		// An empty point array lets UpdateMissionsData run without spawning.
		var sp = Add<MissionSpawner>("Spawner", s => { s.moSpawnPoints = new Transform[0]; s.curMission = m; });
		hud.score = 300;
		timer.currentTime = 40;
		sp.UpdateMissionsData();
		Assert.Equal(new[] { bestScore, bestTime }, new[] { m.bestScore, m.bestTime });
	}

	[Fact]
	public void MissionManagerDealsFewerMissionsThanSlots() {
		var a = new Mission { name = "A", completed = true };
		var slots = Enumerable.Range(0, 3).Select(_ => Add<MissionElementReader>("Slot")).ToArray();
		var mm = Add<MissionManager>("MM", x => x.gameMissions = new List<Mission> { a, new Mission { name = "B" }, new Mission { name = "C" } });
		// The order in which slots get missions is not fixed, so the names are sorted before
		// comparing.
		Assert.Equal(new[] { "B", "C" }, slots.Take(2).Select(s => s.lblName.text).OrderBy(t => t));
		Assert.Equal(new[] { true, true, false }, slots.Select(s => s.gameObject.activeInHierarchy));
		Assert.Equal(new[] { a }, mm.completedMissions);
		// Completed missions are dealt to no slot, and the pending list is empty once B and C are
		// placed.
		Assert.Empty(mm.pendingMissions);
	}

	[Fact]
	public void SpawnerPoolsTargetsAndFillersAndEndsOnLastTarget() {
		Level();
		var ui = Add<MissionUI>("MissionUI");
		var sp = Spawner(2, 1);
		sp.SetSelectedMission(Hunt(3, 2));
		Host.Step(0.02f);
		var pool = sp.moSpawnPoints.SelectMany(p => p.GetComponentsInChildren<Zombie>(true)).ToList();
		Assert.Equal(9, pool.Count);
		Assert.Equal(3, pool.Count(z => z.name.StartsWith("Target")));
		// Fillers die first, so the end panel must stay off until the last target dies.
		foreach (var z in pool.OrderBy(z => z.name.StartsWith("Target"))) {
			Assert.False(ui.missionEndPanel.activeInHierarchy);
			EventManager.OnZombieDiesEvent(z);
		}
		Assert.True(ui.missionEndPanel.activeInHierarchy);
		Assert.False(sp.gameObject.activeInHierarchy);
	}

	[Theory]
	[InlineData(2, 2, 2)]
	[InlineData(5, 1, 2)]
	public void SpawnPointBringsUpToItsLimitThenOneForEachDeath(int max, int targets, int afterDeath) {
		Level();
		Add<MissionUI>("MissionUI");
		var sp = Spawner(1, max);
		sp.SetSelectedMission(Hunt(targets, 2));
		Host.Step(0.02f);
		EventManager.OnWeaponSelectedEvent(Gun(0));
		Host.Run(10f);
		var pool = sp.moSpawnPoints[0].GetComponentsInChildren<Zombie>(true);
		Func<Zombie[]> on = () => pool.Where(z => z.gameObject.activeInHierarchy).ToArray();
		// Case (2, 2): the pool is 6, so 2 come up. Case (5, 1): the pool is only 3, so all 3 come
		// up.
		Assert.Equal(Math.Min(max, pool.Length), on().Length);
		var first = on()[0];
		first.gameObject.SendMessage("DeathComplete");
		Host.Run(2f);
		Assert.False(first.gameObject.activeInHierarchy);
		// With a pool of 6, a replacement keeps 2 up. With all 3 already out, the death leaves 2.
		Assert.Equal(afterDeath, on().Length);
	}
}
