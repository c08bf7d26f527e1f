/*
 * Covers the menus and scene tools: language switching and the dictionary file, the options panel,
 * and the title and intro effects. It also covers fading panels and lights, the intro flight over
 * a scenario, and helpers that set prefs, culling masks and colliders. Objects are often built
 * inactive so public fields are set before SetActive(true) wakes them. The tests then advance 0.02
 * s frames and check text, colours, positions, PlayerPrefs and the loaded scene name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest {
	/// <summary>
	/// Advances the given number of 0.02 s frames.
	/// </summary>
	static void Step(int frames = 1) { for (int i = 0; i < frames; i++) Host.Step(0.02f); }

	[Fact]
	public void J2_LanguageSwitchReloadsMenuInTheOtherLanguage() {
		// Menu is called again after the reload because the scene change destroys the first set;
		// that is why the old label tests false.
		Sprite eng = new Sprite(), esp = new Sprite();
		(Text, Image, cambiarIdioma) Menu() {
			Make<Multilenguaje>("Multilenguaje");
			var label = Make<Text>("StoreLabel");
			label.gameObject.AddComponent<GetTextFromDic>().id = 4;
			var lang = Make<cambiarIdioma>("Language");
			lang.btnLang = Make<Button>("Flag");
			var flag = lang.btnLang.gameObject.AddComponent<Image>();
			lang.engIcon = eng;
			lang.espIcon = esp;
			Step();
			return (label, flag, lang);
		}
		var (label, flag, lang) = Menu();
		// English comes first: id 4 reads "Store" and the flag shows the Spanish icon. cambiar
		// saves language 1, hides its button and reloads MainMenu on the next frame.
		Assert.Equal("Store", label.text);
		Assert.Same(esp, flag.sprite);
		lang.cambiar();
		Assert.Equal(1, PlayerPrefs.GetInt("key_idioma"));
		Assert.False(lang.gameObject.activeInHierarchy);
		Step();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.False(label);
		(label, flag, lang) = Menu();
		// After the reload, id 4 reads "Tienda" and the flag shows the English icon. set(0)
		// switches back, saves 0 and loads Start two frames later.
		Assert.Equal("Tienda", label.text);
		Assert.Same(eng, flag.sprite);
		var set = Make<setIdioma>("SetLanguage");
		set.UI_idioma = Make("LanguagePanel");
		set.set(0);
		Assert.Equal(0, Singletone<Multilenguaje>.instance.idioma);
		Assert.Equal(0, PlayerPrefs.GetInt("key_idioma", 1));
		Step(2);
		Assert.Equal("Start", Application.loadedLevelName);
	}

	[Fact]
	public void J2_EachIdReadsItsOwnLineInTheLanguageColumn() {
		var dic = Make<Multilenguaje>("Multilenguaje");
		// The file holds 32 lines of id|english|spanish, so id 4 is "4|Store|Tienda"; each id must
		// rebuild its line from both languages.
		var lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Diccionario.txt"));
		Assert.Equal(32, lines.Length);
		for (int i = 0; i < lines.Length; i++) {
			dic.idioma = 0;
			string en = dic.GetTraduccion(i);
			dic.idioma = 1;
			Assert.Equal(lines[i], i + "|" + en + "|" + dic.GetTraduccion(i));
		}
		// idioma is still 1 after the loop, so id 31 comes back in that column.
		Assert.Equal("Laboratorio", dic.GetTraduccion(31));
	}

	[Fact]
	public void J3_OptionsAreSavedRestoredAndReachCameraAndVolume() {
		Make<EventManager>("EventManager");
		// Saved values reach the sliders when the panel wakes. Moving a slider saves it and sets
		// the camera's speedH and speedV, or AudioListener.volume.
		PlayerPrefs.SetFloat("Sensibility", 5);
		PlayerPrefs.SetFloat("Volume", 0.3f);
		var cam = Make("Main Camera", null, false);
		var rot = cam.AddComponent<CameraRotation>();
		rot.standtrf = Make("Stand").transform;
		cam.SetActive(true);
		var panel = Make("Options", null, false);
		var opt = panel.AddComponent<OptionsControl>();
		opt.sliderSensibility = Make<Slider>("Sensibility");
		opt.sliderVol = Make<Slider>("Volume");
		opt.btnMenu = Make<Button>("Menu");
		panel.SetActive(true);
		Assert.Equal(5, opt.sliderSensibility.value);
		Assert.Equal(0.3f, opt.sliderVol.value);
		opt.sliderSensibility.value = 20;
		opt.sliderVol.value = 0.6f;
		Assert.Equal(20, PlayerPrefs.GetFloat("Sensibility", 0));
		Assert.Equal(0.6f, PlayerPrefs.GetFloat("Volume", 0));
		Assert.Equal(20, rot.speedH);
		Assert.Equal(20, rot.speedV);
		Assert.Equal(0.6f, AudioListener.volume);
		// The menu button restores timeScale to 1 before MainMenu loads on the next frame.
		Time.timeScale = 0;
		opt.btnMenu.onClick.Invoke();
		Assert.Equal(1, Time.timeScale);
		Step();
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void J5_TitleTypesShakeEndsAndStartsTheIntroAnimation() {
		Application.LoadLevel("MainMenu");
		Step();
		Make<EventManager>("EventManager");
		var title = Make<Text>("Title");
		var fx = title.gameObject.AddComponent<TextFX>();
		fx.finalText = "ZOMBIE";
		fx.btnEnglish = Make("English", null, false);
		fx.btnOptions = Make("Options", null, false);
		var cam = Make("Camera", null, false);
		cam.transform.localPosition = new Vector3(1, 2, 3);
		var audio = cam.AddComponent<AudioSource>();
		audio.enabled = false;
		var shake = cam.AddComponent<ShakeGO>();
		// With autoRun and a 1 s delay, the camera shakes on x only, within 5 cm of 1, with its
		// sound on. Meanwhile the intro animation waits at timeScale 0.
		shake.autoRun = true;
		shake.delay = 1;
		cam.SetActive(true);
		var spine = Make<SkeletonAnimation>("Intro");
		spine.gameObject.AddComponent<SpineAnimations>();
		Host.Run(1.2f);
		Assert.NotEqual(1, cam.transform.localPosition.x);
		Assert.InRange(cam.transform.localPosition.x, 0.95f, 1.05f);
		Assert.Equal(2, cam.transform.localPosition.y);
		Assert.True(audio.enabled);
		Assert.Equal("intro", spine.AnimationName);
		Assert.Equal(0, spine.timeScale);
		// Damage while it shakes shakes it again around the same place.
		EventManager.TriggerEvent("DamageBegins");
		Host.Run(0.6f);
		Assert.Equal(new Vector3(1, 2, 3), cam.transform.localPosition);
		Assert.False(audio.enabled);
		Assert.Equal(1, spine.timeScale);
		// The "end" event switches to intro2 and the title starts typing.
		spine.state.RaiseEvent("end");
		Assert.Equal("intro2", spine.AnimationName);
		Host.Run(0.3f);
		Assert.InRange(title.text.Length, 1, 5);
		// xUnit's StartsWith takes the expected start first, so this checks that the partial title
		// is a prefix of ZOMBIE.
		Assert.StartsWith(title.text, "ZOMBIE");
		Assert.False(fx.btnEnglish.activeInHierarchy);
		Host.Run(1);
		Assert.Equal("ZOMBIE", title.text);
		Assert.True(fx.btnEnglish.activeInHierarchy && fx.btnOptions.activeInHierarchy);
	}

	[Fact]
	public void J5_PanelsFadeOffLightsBlinkCrosshairFollowsDistance() {
		var panel = Make("Panel", null, false);
		var back = panel.AddComponent<Image>();
		// The panel fades over 0.5 s and ends inactive.
		panel.AddComponent<FadeAlphaPanel>().timeToComplete = 0.5f;
		panel.SetActive(true);
		var hit = Make("Hit", null, false);
		var blood = hit.AddComponent<Image>();
		var rt = (RectTransform)hit.transform;
		rt.sizeDelta = new Vector2(100, 50);
		var blink = hit.AddComponent<BlinkingFX>();
		blink.animateSize = true;
		hit.SetActive(true);
		// A fixed seed makes the bulb's random blinking repeat from run to run.
		UnityEngine.Random.InitState(3);
		var bulb = Make<BlinkingLight>("Bulb").GetComponent<Light>();
		var cam = Make<Camera>("Main Camera");
		cam.tag = "MainCamera";
		var cross = Make<Image>("Crosshair");
		cross.gameObject.AddComponent<FlashLight>();
		var wall = Make<BoxCollider>("Wall");
		// Crosshair alpha follows the distance to the wall: 0.5102 with the wall at 10.5 m and 0.8
		// at 2 m.
		wall.transform.position = new Vector3(0, 0, 10.5f);
		Step(3);
		// After three frames the hit image has grown; after ten the panel and blood alphas are
		// partway down.
		Assert.True(rt.sizeDelta.x > 100);
		Step(7);
		Assert.InRange(back.color.a, 0.3f, 0.9f);
		Assert.InRange(blood.color.a, 0.1f, 0.9f);
		Assert.Equal(0.5102f, cross.color.a, 3);
		wall.transform.position = new Vector3(0, 0, 2);
		bool on = false, off = false;
		for (int i = 0; i < 250; i++) {
			Step();
			on |= bulb.enabled;
			off |= !bulb.enabled;
		}
		Assert.Equal(0.8f, cross.color.a, 3);
		Assert.False(panel.activeInHierarchy);
		// The blood image and its blinking are off, with the colour back to white and the size
		// back to 100 by 50. The bulb has been both on and off, and it ends brighter than 1.
		Assert.False(blood.enabled || blink.enabled);
		Assert.Equal(Color.white, blood.color);
		Assert.Equal(new Vector2(100, 50), rt.sizeDelta);
		Assert.True(on && off);
		Assert.InRange(bulb.intensity, 1.001f, 8);
	}

	DramaticFly Fly(int last) {
		// A negative last leaves LastScene untouched. currentScenario is static, so it is reset to
		// -1 before every flight.
		if (last >= 0) PlayerPrefs.SetInt("LastScene", last);
		Scenario.currentScenario = -1;
		var go = Make("Intro", null, false);
		var fly = go.AddComponent<DramaticFly>();
		fly.title = Make<Text>("Title");
		fly.backTitle = Make<Image>("Back");
		fly.btnSkip = Make<Button>("Skip");
		fly.timeToComplete = 2;
		fly.delayTime = 0.5f;
		fly.scenarioPathName = new List<iTweenPath>();
		fly.scenarioGO = new List<GameObject>();
		fly.sceneToLoad = new List<string> { "Game_E1", "Game_E2", "Game_E3" };
		fly.scenarioStartPosition = new Transform[3];
		// Three scenarios, each with a disabled path "Fly" + i from (i, 10, 0) to (i, 10, 40) and
		// a start at (i, 0, -10).
		for (int i = 0; i < 3; i++) {
			var path = Make<iTweenPath>("Path" + i);
			path.pathName = "Fly" + i;
			path.nodes = new List<Vector3> { new Vector3(i, 10, 0), new Vector3(i, 10, 40) };
			path.enabled = false;
			fly.scenarioPathName.Add(path);
			var place = Make("Scenario" + i, null, false);
			place.AddComponent<Scenario>().scenarioName = (Scenario.ScenarioName)i;
			fly.scenarioGO.Add(place);
			fly.scenarioStartPosition[i] = Make("Start" + i).transform;
			fly.scenarioStartPosition[i].position = new Vector3(i, 0, -10);
		}
		// Activated only after every list is filled.
		go.SetActive(true);
		return fly;
	}

	[Fact]
	public void J6_IntroFliesTheScenarioPathThenLoadsItsLevelWhileMetroLoops() {
		// LastScene 0 picks scenario 1: title Station, path 1 enabled, and the camera at that
		// scenario's start.
		var fly = Fly(0);
		Assert.Equal("Station", fly.title.text);
		Assert.True(fly.scenarioPathName[1].enabled);
		Assert.Equal(new Vector3(1, 0, -10), fly.transform.position);
		// A path named Metro for MoveObject, which moves along it in 1 s; at 1.5 s it is between x
		// 1 and 9.
		var rails = Make<iTweenPath>("MetroPath");
		rails.pathName = "Metro";
		rails.nodes = new List<Vector3> { Vector3.zero, new Vector3(10, 0, 0) };
		var metro = Make<MoveObject>("Metro");
		metro.timeToComplete = 1;
		// At 1.5 s the camera is partway along path 1, the title backing is at alpha 0.75 and no
		// level is loaded. By 2.6 s, past the 2 s flight and 0.5 s delay, Game_E2 is loaded.
		Host.Run(1.5f);
		var p = fly.transform.position;
		Assert.Equal(1, p.x, 3);
		Assert.Equal(10, p.y, 3);
		Assert.InRange(p.z, 5, 35);
		Assert.Equal(0.75f, fly.backTitle.color.a, 2);
		Assert.InRange(metro.transform.position.x, 1, 9);
		Assert.Equal("", Application.loadedLevelName);
		Host.Run(1.1f);
		Assert.Equal("Game_E2", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(-1, 0, "Offices")]
	[InlineData(1, 2, "Warehouse")]
	[InlineData(2, 0, "Offices")]
	public void J6_ScenarioFollowsLastSceneWrapsAndSkipLoadsAtOnce(int last, int index, string title) {
		// No saved scene gives scenario 0, LastScene 1 gives 2, and LastScene 2 wraps to 0. Only
		// the chosen scenario is active, and Skip shows Loading... and loads its level on the next
		// frame.
		var fly = Fly(last);
		Assert.Equal(index, fly.indexToLoad);
		Assert.Equal(title, fly.title.text);
		Assert.Equal(index, Scenario.currentScenario);
		for (int i = 0; i < 3; i++) Assert.Equal(i == index, fly.scenarioGO[i].activeInHierarchy);
		fly.btnSkip.onClick.Invoke();
		Assert.Equal("Loading...", fly.title.text);
		Step();
		Assert.Equal(fly.sceneToLoad[index], Application.loadedLevelName);
	}

	[Fact]
	public void J20_ToolsSetPrefsLayersCollidersClicksAndDeepChildren() {
		// In one frame, CustomPlayerPrefs adds 50 to the 10 saved coins, marks both weapons
		// acquired, saves Arma_1, and turns currentScene 7 into LastScene 4.
		PlayerPrefs.SetInt("PlayerCoins", 10);
		var prefs = Make<CustomPlayerPrefs>("Prefs");
		var guns = new[] { new Weapon(), new Weapon() };
		prefs.weaponsList = guns;
		prefs.addPlayerCoins = 50;
		prefs.coinsAddExecuteNow = prefs.weaponsExecuteNow = prefs.adquire = prefs.executeCurrentScene = true;
		prefs.currentScene = 7;
		var bug = Make<BugDesactivator>("Bugs");
		var cams = new Camera[4];
		for (int i = 0; i < 4; i++) (cams[i] = Make<Camera>("Cam" + i)).cullingMask = 1;
		(bug.mainCam, bug.uiCam, bug.introCam, bug.weaponsCam) = (cams[0], cams[1], cams[2], cams[3]);
		(bug.mainCamToggle, bug.uiCamToggle, bug.introCamToggle, bug.weaponsCamToggle) = (Make<Toggle>("T0"), Make<Toggle>("T1"), Make<Toggle>("T2"), Make<Toggle>("T3"));
		var set = Make<CollidersSetUp>("Building");
		var wall = Make<Renderer>("Wall", set.gameObject);
		// The box is recentred, and its sizes match the scale divided by its x: 70/35 = 2 on y and
		// 7/35 = 0.2 on z. The Handle grandchild gets no collider.
		wall.transform.localScale = new Vector3(35, 70, 7);
		wall.gameObject.AddComponent<BoxCollider>().center = new Vector3(1, 1, 1);
		var handle = Make("Handle", Make("Window", wall.gameObject));
		set.ejecutar = true;
		Step();
		Assert.Equal(60, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.True(guns[0].adquired && guns[1].adquired);
		Assert.Equal(1, PlayerPrefs.GetInt("Arma_1"));
		Assert.Equal(4, PlayerPrefs.GetInt("LastScene"));
		var box = wall.GetComponent<BoxCollider>();
		Assert.Equal(Vector3.zero, box.center);
		Assert.Equal(2, box.size.y, 4);
		Assert.Equal(0.2f, box.size.z, 4);
		Assert.Null(handle.GetComponent<BoxCollider>());
		// executeCleanScenes deletes LastScene.
		prefs.executeCleanScenes = true;
		Step();
		Assert.Equal(-1, PlayerPrefs.GetInt("LastScene", -1));
		// customScene 2 is saved as LastScene, and adquire false clears the weapons (Arma_0
		// becomes 0). Coins stay at 60, so the coin add ran only once.
		prefs.executeSceneValue = prefs.weaponsExecuteNow = true;
		prefs.adquire = false;
		prefs.customScene = 2;
		Step();
		Assert.Equal(2, PlayerPrefs.GetInt("LastScene"));
		Assert.Equal(0, PlayerPrefs.GetInt("Arma_0", 1));
		Assert.False(guns[0].adquired);
		Assert.Equal(60, PlayerPrefs.GetInt("PlayerCoins"));
		// Turning a camera's toggle on adds the Zombies layer to its mask; the other cameras keep
		// mask 1.
		bug.mainCamToggle.isOn = true;
		bug.uiCamToggle.isOn = false;
		Assert.Equal(1 | 1 << LayerMask.NameToLayer("Zombies"), cams[0].cullingMask);
		Assert.All(cams[1..], c => Assert.Equal(1, c.cullingMask));
		var click = Make<ClickButton>("Door");
		click.OnClick = new ClickButton.MyEventType();
		int clicks = 0;
		click.OnClick.AddListener(() => clicks++);
		// A mouse-down calls OnClick's listeners once.
		click.gameObject.SendMessage("OnMouseDown");
		Assert.Equal(1, clicks);
		// FindDeepChild reaches a grandchild by name and gives null for a missing one.
		Assert.Same(handle.transform, set.transform.FindDeepChild("Handle"));
		Assert.Null(set.transform.FindDeepChild("Roof"));
	}
}
