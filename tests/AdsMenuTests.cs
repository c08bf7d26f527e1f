/*
 * Drives the main menu, the Google Play options, the level HUD's damage and pause flow, the
 * game-over screen and AdManager's banners, interstitials and videos. Each test builds GameObjects
 * with the base class's Make helpers, advances frames with Host.Step or Host.Run, then checks
 * scene names, PlayerPrefs, component state and the shared text Log. Menu, Launch and Hud each
 * return an object that is already started, so a test calls one of them first and only then
 * presses buttons or fires events. Log lines such as "ReportEvent InterstitialAds" or "Cascada"
 * show that an ad was asked for or that the request fell down the cascade.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class AdsMenuTests : SceneTest {
	/// <summary>
	/// The extra frame lets the scene change take effect. J1 shows that loadedLevelName keeps the
	/// old scene until one more step.
	/// </summary>
	static void Load(string scene) {
		SceneManager.LoadScene(scene);
		Host.Step(0.02f);
	}

	/// <summary>
	/// Counts non-overlapping occurrences by splitting. Splitting "xAyA" on "A" gives three pieces,
	/// so the count is 2; a string that never occurs gives 0.
	/// </summary>
	int Count(string s) {
		return Log.Split(s).Length - 1;
	}

	// The main menu in scene `from`, with the ads started.
	static MainMenuButtonManager Menu(string from) {
		Load(from);
		Ads();
		Host.Step(0.02f);
		var m = Make<MainMenuButtonManager>("Menu");
		// The panel starts inactive so a test can see a button switch it on.
		m.loadingPanel = Make("Loading", null, false);
		return m;
	}

	// Ads with interstitial shares "admob startapp facebook house playtem", started.
	static AdManager Launch(string shares, Action<AdManager> more = null) {
		var a = Ads();
		// Needs at least five space-separated shares in the order admob, startapp, facebook,
		// house, playtem; with fewer, s[4] throws.
		var s = shares.Split(' ');
		a.set_por_admob_interstitial(s[0]);
		a.set_por_startapp_interstitial(s[1]);
		a.set_por_facebookads_interstitial(s[2]);
		a.set_por_altivads_interstitial(s[3]);
		a.set_por_playtem_interstitial(s[4]);
		// Extra settings go in before the frames run, so the ads start with them already set.
		more?.Invoke(a);
		Host.Run(0.04f);
		return a;
	}

	// The level's HUD with its panels, EventManager and Player.
	static GameUI Hud() {
		Make<EventManager>("EventManager");
		Make<Player>("Player").weaponCam = Make("WeaponCam");
		// Hud(1) gives a life bar of 1, so damage here is a fraction: in J14, 0.4 and then 0.6
		// empty it (LevelTests uses 100).
		var ui = Hud(1);
		Host.Step(0.02f);
		return ui;
	}

	[Fact]
	public void J1_MainMenuButtonLoadsSceneNextFrame() {
		var m = Menu("MainMenu");
		// Button 0 reports Missions and asks for an interstitial. It shows the loading panel at
		// once but changes scene only on the next frame.
		m.OnButtonPressed(0);
		Assert.True(m.loadingPanel.activeInHierarchy);
		Assert.Contains("[Analytics] ReportEvent Button Missions", Log);
		Assert.Contains("[Analytics] ReportEvent InterstitialAds", Log);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Host.Step(0.02f);
		Assert.Equal("MissionPlay", Application.loadedLevelName);
		// A menu without a loading panel.
		var next = Make<MainMenuButtonManager>("Menu");
		next.OnButtonPressed(10);
		next.OnButtonPressed(3);
		Assert.Equal(2, Count("[Analytics] ReportEvent InterstitialAds"));
	}

	/// <summary>
	/// Each row gives the button pressed, the starting scene, the scene expected one frame later,
	/// LastScene after starting from 2, and whether an interstitial is asked for. Button 10 from
	/// MainMenu stays in MainMenu, so the panel stays hidden and LastScene keeps 2.
	/// </summary>
	[Theory]
	[InlineData(1, "MainMenu", "Game_E1", 0, true)]
	[InlineData(4, "MainMenu", "IntroLevel", 2, true)]
	[InlineData(5, "MainMenu", "IntroLevel", -1, true)]
	[InlineData(9, "GameOver", "Game_E4", 2, false)]
	[InlineData(10, "MainMenu", "MainMenu", 2, false)]
	public void J1_ButtonSetsLastSceneAndAsksForAdAsItsCaseSays(int button, string from, string scene, int last, bool ad) {
		var m = Menu(from);
		PlayerPrefs.SetInt("LastScene", 2);
		m.OnButtonPressed(button);
		// The loading panel shows only when the button leads to another scene.
		Assert.Equal(scene != from, m.loadingPanel.activeInHierarchy);
		Assert.Equal(ad, Log.Contains("InterstitialAds"));
		Host.Step(0.02f);
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Equal(last, PlayerPrefs.GetInt("LastScene"));
	}

	[Fact]
	public void J4_GooglePlayOptionsAskTheServices() {
		var o = Make<BtnOptions>("Options");
		var b = new[] { o.btnLogin = Make<Button>("Login"), o.btnLogros = Make<Button>("Logros"), o.btnMarca = Make<Button>("Marca"), o.btnMasJuegos = Make<Button>("Mas") };
		// Listeners are added by hand. Clicking each button must leave the service call in the
		// log, plus an Android line for three of them.
		b[0].onClick.AddListener(o.Login);
		b[1].onClick.AddListener(o.Logros);
		b[2].onClick.AddListener(o.Marcadores);
		b[3].onClick.AddListener(o.MasJuegos);
		foreach (var x in b) x.onClick.Invoke();
		foreach (var s in new[] { "[GooglePlay] Connect", "[GooglePlay] ShowAchievementsUI", "Android Achievements", "[GooglePlay] ShowLeaderBoardsUI", "Android Leaderboards", "OpenURL: https://play.google.com/store/apps/developer?id=Mitato", "Android More Games" })
			Assert.Contains(s, Log);
	}

	[Fact]
	public void J14_DamageEmptiesLifeBarThenGameOverWakesContinue() {
		var ui = Hud();
		// With a life of 1, an attack of 0.4 leaves 0.6 and shows the first damage panel; the next
		// 0.6 reaches 0 and logs the game over.
		EventManager.OnZombieAttacksEvent(0.4f);
		Assert.Equal(0.6f, ui.lifeBar.value, 3);
		Assert.True(ui.fxPanels[0].activeInHierarchy);
		EventManager.OnZombieAttacksEvent(0.6f);
		Assert.Contains("Game Over | PLAYER KILLED", Log);
		// The GameOver scene loads a little after the kill, within 2.1 s.
		Host.Run(2.1f);
		Assert.Equal("GameOver", Application.loadedLevelName);
		// Every share is zero and a game id is set, so the game-over screen can ask for a video.
		Launch("0 0 0 0 0", a => a.set_unityAds_gameID("game"));
		var g = GameOverOnPhone();
		Host.Step(0.02f);
		// Continue stays locked while the video runs and opens once "Show Finished" is logged,
		// within two seconds.
		Assert.False(g.btnContinue.interactable || g.textContinue.activeInHierarchy);
		Host.Run(2);
		Assert.True(g.btnContinue.interactable && g.textContinue.activeInHierarchy);
		Assert.Contains("[Advertisement] Show Finished", Log);
	}

	static GameOverManager GameOverOnPhone() {
		// Sets the platform to Android for the rest of the test. The object is built inactive so
		// both fields are in place before SetActive(true) wakes the manager.
		Application.platform = RuntimePlatform.Android;
		var go = Make("GameOver", null, false);
		var g = go.AddComponent<GameOverManager>();
		g.textContinue = Make("Text");
		g.btnContinue = Make<Button>("Continue");
		go.SetActive(true);
		return g;
	}

	[Fact]
	public void ProVersionGameOverAsksForNoVideo() {
		// With PRO_VERSION set, no video is asked for: Continue is usable after 2.1 s and no
		// cascade appears in the log.
		Ads().PRO_VERSION = true;
		var g = GameOverOnPhone();
		Host.Run(2.1f);
		Assert.True(g.btnContinue.interactable);
		Assert.DoesNotContain("Cascada", Log);
	}

	[Fact]
	public void J14_InvinciblePlayerLosesLifeButGameOverNeverLoads() {
		var ui = Hud();
		ui.isInvincible = true;
		// An attack of 1.5 on a life of 1 drives the bar to -0.5, yet no GameOver scene loads even
		// after 3 s.
		EventManager.OnZombieAttacksEvent(1.5f);
		Host.Run(3);
		Assert.Equal(-0.5f, ui.lifeBar.value, 3);
		Assert.NotEqual("GameOver", Application.loadedLevelName);
	}

	[Fact]
	public void J16_PauseFreezesAndAsksForAdResumeAndOptionsRestore() {
		Ads();
		var ui = Hud();
		var cam = Player.instance.weaponCam;
		// Pausing sets timeScale to about 0, hides the weapon camera and asks for an interstitial.
		// Option 1 restores all three; option 2 opens the options panel while still paused and
		// hides the HUD.
		ui.PauseMenuButton();
		Assert.True(ui.pauseMenu.activeInHierarchy && Time.timeScale < 0.001f && !cam.activeInHierarchy);
		Assert.Contains("InterstitialAds", Log);
		ui.PauseMenuOptions(1);
		Assert.True(!ui.pauseMenu.activeInHierarchy && Time.timeScale == 1 && cam.activeInHierarchy);
		ui.PauseMenuOptions(2);
		Assert.True(ui.optionsPanel.activeInHierarchy && Time.timeScale < 0.001f && !ui.gameObject.activeInHierarchy);
	}

	[Theory]
	[InlineData(false, "MainMenu")]
	[InlineData(true, "Game_E3")]
	public void J16_MenuSavesLastSceneOneBackReloadKeepsLevel(bool reload, string scene) {
		// In Game_E3 with an Almacen scenario, option 0 goes back to MainMenu with LastScene 1,
		// while ReloadLevel reloads Game_E3 with LastScene 0.
		Load("Game_E3");
		var s = Make("Scenario", null, false);
		s.AddComponent<Scenario>().scenarioName = Scenario.ScenarioName.Almacen;
		s.SetActive(true);
		var ui = Hud();
		if (reload) ui.ReloadLevel(); else ui.PauseMenuOptions(0);
		Host.Step(0.02f);
		Assert.Equal(scene, Application.loadedLevelName);
		// Unity's == on Object is true for a destroyed component, so this checks that the scene
		// change removed the HUD.
		Assert.True(ui == null);
		Assert.Equal(reload ? 0 : 1, PlayerPrefs.GetInt("LastScene"));
	}

	[Fact]
	public void J19_AdsActivateShowHouseAdsPlayVideoAndDelete() {
		var a = Launch("10 20 30 50 0", x => {
			x.set_por_altivads_banner("5");
			x.set_unityAds_gameID("game");
			x.set_altivAds_interstitial_target("https://example.org/ad");
		});
		// With these settings all four network objects are active, and AdList holds the five
		// providers in the order shown.
		Assert.True(a.Admob.activeInHierarchy && a.StartApp.activeInHierarchy && a.FacebookAds.activeInHierarchy && a.AltivAds.activeInHierarchy);
		Assert.Equal("PriledexAds Facebook StartApp Admob Playtem", string.Join(" ", a.AdList.Select(g => g.provider)));
		var h = a.altivadsCS;
		Assert.True(h.bannerObj.activeInHierarchy);
		a.HideBanner();
		Assert.False(h.bannerObj.activeInHierarchy);
		a.ShowBanner();
		Assert.True(h.bannerObj.activeInHierarchy);
		// Two seconds give the admob interstitial time to be requested.
		Host.Run(2);
		Assert.Contains("[GoogleMobileAd] LoadInterstitialAd", Log);
		a.mostrar_interstitial();
		Assert.True(h.interstitialObjLandscape.activeInHierarchy);
		h.ClickInterstitial();
		Assert.Contains("OpenURL: https://example.org/ad", Log);
		// Escape closes the house interstitial on the next frame.
		Input.PressKey(KeyCode.Escape);
		Host.Step(0.02f);
		Assert.False(h.interstitialObjLandscape.activeInHierarchy);
		bool ended = false;
		// OnVideoEnd is static and statics outlive each test here, so the handler is removed right
		// after the show. ended is set before mostrar_video returns.
		AdManager.VideoEnd end = () => ended = true;
		AdManager.OnVideoEnd += end;
		a.mostrar_video();
		AdManager.OnVideoEnd -= end;
		Assert.True(ended);
		Assert.Equal(ShowResult.Finished, a.get_video_state());
		// delete_GO_ads removes the admob, startapp and facebook objects but keeps AltivAds. The
		// step lets Unity's deferred Destroy finish, so the null checks see the removal.
		a.delete_GO_ads();
		Host.Step(0.02f);
		Assert.True(a.Admob == null && a.StartApp == null && a.FacebookAds == null && a.AltivAds != null);
	}

	static string Settings(AdManager a) {
		// Lists every public int or string instance field as name=value joined by commas, so two
		// managers can be compared as one string.
		return string.Join(",", typeof(AdManager).GetFields(BindingFlags.Public | BindingFlags.Instance)
			.Where(f => f.FieldType == typeof(int) || f.FieldType == typeof(string)).Select(f => f.Name + "=" + f.GetValue(a)));
	}

	[Fact]
	public void J19_SettersStoreEverySettingAndInitRestoresIt() {
		var a = Ads();
		Singletone<AssetLoader>.instance.Debug_messages = true;
		// Each public set_ method declared on AdManager gets the text of i + 2 converted to its
		// parameter type. The first gets "2" or 2, the next 3, and so on, so every setting holds a
		// distinct value.
		var set = typeof(AdManager).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(m => m.Name.StartsWith("set_")).ToArray();
		for (int i = 0; i < set.Length; i++)
			set[i].Invoke(a, new[] { Convert.ChangeType((i + 2).ToString(), set[i].GetParameters()[0].ParameterType) });
		// Debug_messages makes the admob share setter log its message, which shows the setters
		// ran.
		Assert.Contains("Asignando porcentaje del interstitial de Admob", Log);
		var stored = Settings(a);
		// The first manager is removed at once. The second one then starts from the stored
		// settings and must read back the same name=value list.
		UnityEngine.Object.DestroyImmediate(a.gameObject);
		var b = Ads();
		b.altivadsCS.testing = true;
		Host.Step(0.02f);
		Assert.Equal(stored, Settings(b));
	}

	/// <summary>
	/// In the first four rows, the network whose share and ready letter match shows with no
	/// cascade. In the last three the cascade runs, and availability decides: admob if available,
	/// else startapp (even with admob ready), else the house ad.
	/// </summary>
	[Theory]
	[InlineData("30 30 10 10 10", "a", "a", "[GoogleMobileAd] ShowInterstitialAd", false)]
	[InlineData("10 40 10 10 10", "s", "s", "[StartAppManager] mostrarAD", false)]
	[InlineData("10 20 40 10 10", "f", "f", "[FacebookAdsCustomScript] ShowInterstitial", false)]
	[InlineData("10 20 30 40 10", "", "", "InterstitialAds AltivAds", false)]
	[InlineData("40 30 20 10 0", "", "as", "[GoogleMobileAd] ShowInterstitialAd", true)]
	[InlineData("40 30 20 10 0", "a", "s", "[StartAppManager] mostrarAD", true)]
	[InlineData("40 30 20 10 0", "a", "", "InterstitialAds AltivAds", true)]
	public void J19_InterstitialGoesBySharesAndReadinessElseDownTheCascade(string shares, string ready, string avail, string shown, bool cascade) {
		var a = Launch(shares);
		// The letters 'a', 's' and 'f' mark admob, startapp and facebook as ready (ready) or
		// available (avail).
		a.admob_is_ready = ready.Contains('a');
		a.startapp_is_ready = ready.Contains('s');
		a.facebookads_is_ready = ready.Contains('f');
		a.is_admob_avaible = avail.Contains('a');
		a.is_startapp_avaible = avail.Contains('s');
		a.is_facebookads_avible = avail.Contains('f');
		a.mostrar_interstitial();
		Assert.Contains(shown, Log);
		// Each call reports exactly one InterstitialAds event, whichever network shows.
		Assert.Equal(1, Count("ReportEvent InterstitialAds"));
		Assert.Equal(cascade, Log.Contains("Cascada"));
	}

	[Fact]
	public void J19_UnityVideoEveryNthCountedInterstitialAfterTheWait() {
		// With a 10 s wait, a call before it shows nothing. Just after the wait, two calls give a
		// single house ad; after another 10.1 s the next call plays the UnityAds video.
		var a = Launch("0 0 0 10 0", x => {
			x.set_tiempo_interstitial("10");
			x.set_por_unityads_interstitial("2");
			x.set_unityAds_gameID("game");
		});
		a.mostrar_interstitial();
		Assert.Equal(0, Count("InterstitialAds"));
		Host.Run(10.1f);
		a.mostrar_interstitial();
		a.mostrar_interstitial();
		Assert.Equal(1, Count("InterstitialAds AltivAds"));
		Host.Run(10.1f);
		a.mostrar_interstitial();
		Assert.Equal(1, Count("InterstitialAds UnityAds"));
		Assert.Contains("[Advertisement] Show Finished", Log);
	}
}
