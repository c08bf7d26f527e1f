using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

// Shared by the tests: a clean engine for each test, the console captured (the stand-ins print
// what they are asked), and the objects a scene holds, built as the editor would.
public abstract class SceneTest : IDisposable {
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected SceneTest() {
		Host.Reset();
		Console.SetOut(log);
	}

	public void Dispose() {
		Console.SetOut(console);
		Host.Reset();
	}

	// Everything printed since the test began.
	protected string Log { get { return log.ToString(); } }

	// A new object holding T, under parent when given.
	protected static T Make<T>(string name, GameObject parent = null) where T : Component {
		var go = new GameObject(name);
		if(parent != null) go.transform.SetParent(parent.transform);
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	protected static GameObject Make(string name, GameObject parent = null, bool active = true) {
		var go = Make<Transform>(name, parent).gameObject;
		go.SetActive(active);
		return go;
	}

	// The ads objects of the game's first scene, free version: AdManager with its network objects
	// (off until activar_publi switches them on) and AssetLoader, which starts the ads. Its
	// inspector sets no wait between interstitials.
	protected static AdManager Ads() {
		var ads = Make<AdManager>("AdManager");
		ads.interstitial_time = 0;
		ads.Admob = Make("Admob", ads.gameObject, false);
		ads.admobCS = ads.Admob.AddComponent<Admob_customScript>();
		ads.StartApp = Make("StartApp", ads.gameObject, false);
		ads.FacebookAds = Make("FacebookAds", ads.gameObject, false);
		ads.facebookCS = ads.FacebookAds.AddComponent<FacebookAdsCustomScript>();
		ads.AltivAds = Make("AltivAds", ads.gameObject, false);
		var house = ads.altivadsCS = ads.AltivAds.AddComponent<PriledexAdsCustomScript>();
		house.bannerObj = Make("Banner", ads.AltivAds, false);
		house.banner = house.bannerObj.AddComponent<Image>();
		house.interstitialObjPortrait = Make("Portrait", ads.AltivAds, false);
		house.interstitialPortrait = house.interstitialObjPortrait.AddComponent<Image>();
		house.interstitialObjLandscape = Make("Landscape", ads.AltivAds, false);
		house.interstitialLandscape = house.interstitialObjLandscape.AddComponent<Image>();
		ads.PlaytemObj = Make("Playtem", ads.gameObject, false);
		Make<AssetLoader>("AssetLoader");
		return ads;
	}

	// The level's HUD: GameUI with its panels, buttons, alerts, labels and life bar, switched on.
	protected static GameUI Hud(float life) {
		var go = Make("HUD", null, false);
		var ui = go.AddComponent<GameUI>();
		ui.gameCanvas = go.AddComponent<Canvas>();
		ui.levelEndPanel = Make("LevelEnd");
		ui.pauseMenu = Make("Pause");
		ui.loadLevelPanel = Make("Loading");
		ui.optionsPanel = Make("Options");
		ui.weaponsSelectionPanel = Make("Weapons");
		ui.fxPanels = new[] { Make("Fx0", null, false), Make("Fx1", null, false), Make("Fx2", null, false) };
		ui.fireButton = Make<Button>("Fire");
		ui.warningAlert = Fx("Warning");
		ui.shotAlert = Fx("ShotAlert");
		ui.shotBlood = Fx("Blood");
		ui.pointerImg = Make<Image>("Pointer");
		ui.messages = Make<Text>("Messages");
		ui.bulletsInfo = Make<Text>("Bullets");
		ui.scoreLabel = Make<Text>("Score");
		ui.timeLabel = Make<Text>("Time");
		ui.lifeBar = Make<Slider>("Life");
		ui.lifeBar.value = life;
		ui.colorOnEnemy = Color.red;
		go.SetActive(true);
		return ui;
	}

	static Image Fx(string name) {
		var g = Make(name, null, false);
		g.AddComponent<Image>().enabled = false;
		g.AddComponent<BlinkingFX>().enabled = false;
		g.SetActive(true);
		return g.GetComponent<Image>();
	}
}
