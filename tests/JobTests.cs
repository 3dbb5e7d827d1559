// The jobs of ../shared/jobs.md, one short test each, then the rules they rest on. Each test loads the host's
// scene and plays it through the host's commands. The engine's state is shared, so the tests run one at a time.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this resets the shared static engine state
	/// before Start loads MainMenu.
	/// </summary>
	public JobTests()
	{
		PlayerPrefs.DeleteAll();
		Debug.log.Clear();
		Time.timeScale = 1;
		AudioListener.volume = 1;
		AudioListener.pause = false;
		Application.hasQuit = false;
		Host.Start();
	}

	static void Do(params string[] commands)
	{
		foreach (string command in commands)
			Host.Do(command);
	}
	/// <summary>Saves the values ("key=value ..."), then loads the scene and runs its first frame.</summary>
	static void Load(string scene, string saved = "")
	{
		// Each pair is "key=int", as in "cash=30000 gp3=1".
		foreach (string[] pair in saved.Split(' ', System.StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=')))
			PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
		Application.LoadLevel(scene);
		// Runs frames after the load, so the scene's start has run before the test looks.
		Do("wait 0.04");
	}
	/// <summary>
	/// The first active object with that name. An inactive object or one taken out as a prefab
	/// gives null, which the tests use as "not shown".
	/// </summary>
	static GameObject Find(string name) => Application.objects.Find(g => g.name == name && g.activeInHierarchy);
	static T Get<T>(string name) where T : Component => Find(name).GetComponent<T>();
	/// <summary>
	/// Counts by name over the scene list, inactive objects included.
	/// </summary>
	static int Count(string name) => Application.objects.Count(g => g.name == name);
	/// <summary>
	/// A Text's string if the object has one, else its Image's sprite name; for a button, that is
	/// the button's own image.
	/// </summary>
	static string Shown(string name) => Get<Text>(name)?.text ?? Get<Image>(name).sprite.name;
	static bool Drew(string texture) => GUI.drawn.Any(d => d.texture.name == texture);
	/// <summary>
	/// 100 damage matches the bunker script's full health, so each enemy that receives it is
	/// destroyed. The wait then lets the end-of-mission code run.
	/// </summary>
	static void DestroyEnemies()
	{
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
			enemy.SendMessage("Damage", 100f, SendMessageOptions.DontRequireReceiver);
		Do("wait 0.5");
	}

	[Fact]
	public void MainMenu()
	{
		Load("MainMenu", "cash=250");
		Assert.Equal("250", Shown("DollarText"));
		// Sound goes off once, and music goes off then back on, giving the two music log lines.
		Do("MainMenuController.sound", "MainMenuController.music", "MainMenuController.music");
		Assert.Equal((0, "S_off"), (PlayerPrefs.GetInt("sound"), Shown("SoundButton")));
		Assert.Equal(new[] { "music MenuMusic stopped", "music MenuMusic playing" }, Debug.log.Where(l => l.StartsWith("music")));
		Do("MainMenuController.HelpScreenDialog");
		Assert.Equal((null, "HelpScreen"), (Find("Menu")?.name, Find("HelpScreen")?.name));
		Do("MainMenuController.back", "key Escape");
		Assert.Equal((null, "QuitDialog"), (Find("Menu")?.name, Find("QuitDialog")?.name));
		// After the two Escapes, Dissmissquit brings the menu back and hides the quit dialog.
		Do("key Escape", "key Escape", "MainMenuController.Dissmissquit");
		Assert.Equal(("Menu", null), (Find("Menu")?.name, Find("QuitDialog")?.name));
		Do("MainMenuController.more", "MainMenuController.Rate");
		Assert.Equal(2, Debug.log.Count(l => l.StartsWith("opened https://play.google.com/store/apps/")));
		// Sound was switched off above, so no click is logged until it is switched back on.
		Assert.DoesNotContain("sound click", Debug.log);
		Do("MainMenuController.sound", "MainMenuController.QuitApp");
		Assert.True(Application.hasQuit && Debug.log.Contains("sound click"));
		Do("MainMenuController.play");
		Assert.Equal("StoreController", Application.loadedLevelName);
	}

	[Fact]
	public void MainMenuHelpTakesEveryKey()
	{
		Load("MainMenu");
		// Escape closes help without also opening the quit dialog, and any other key also closes
		// it.
		Do("MainMenuController.HelpScreenDialog", "key Escape");
		Assert.Equal(("Menu", null, null), (Find("Menu")?.name, Find("HelpScreen")?.name, Find("QuitDialog")?.name));
		Do("MainMenuController.HelpScreenDialog", "key Q");
		Assert.Null(Find("HelpScreen"));
	}

	[Fact]
	public void Store()
	{
		Load("StoreController", "cash=30000 gp3=1");
		// Owning gun 3 (gp3=1) shows gun3prchsd on its button.
		Assert.Equal(("30000", "10000", "Gun1Description", "Missions", "gun3prchsd"),
			(Shown("DollarText"), Shown("Price"), Shown("GunDescription"), Shown("Buy"), Shown("Gun3")));
		Do("StoreController.Change 4");
		Assert.Equal(("25000", "Gun4Description", "Purchase"), (Shown("Price"), Shown("GunDescription"), Shown("Buy")));
		Assert.Equal(("GunModel4", null), (Find("GunModel4")?.name, Find("GunModel1")?.name));
		Do("StoreController.LoadLevel");
		// Buying gun 4 leaves 30000 - 25000 = 5000, then marks it owned and selects it.
		Assert.Equal((5000, 1, 4), (PlayerPrefs.GetInt("cash"), PlayerPrefs.GetInt("gp4"), PlayerPrefs.GetInt("gunnumber")));
		Assert.Equal(("Missions", "gun4prchsd", "5000"), (Shown("Buy"), Shown("Gun4"), Shown("DollarText")));
		Do("wait 1.5");
		// Gun 4 has four fire points, so one volley gives four rockets, and the later wait gives a
		// second volley, for eight in all.
		Assert.Equal(4, Count("Rocket"));
		Do("wait 9");
		Assert.Equal(8, Count("Rocket"));
		Do("StoreController.LoadLevel");
		Assert.Equal("Levels", Application.loadedLevelName);
		Load("StoreController");
		Do("key Escape");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void StoreSellsOnlyAnUnownedGunForEnoughCash()
	{
		Load("StoreController", "cash=16000 gp3=1");
		Do("StoreController.Change 4", "StoreController.LoadLevel");
		// 16000 is short of 25000, so nothing is bought or selected and the scene stays.
		Assert.Equal(("You Don't have enough money", 16000, false), (Shown("Info"), PlayerPrefs.GetInt("cash"), PlayerPrefs.HasKey("gunnumber")));
		Assert.Equal("StoreController", Application.loadedLevelName);
		Do("wait 3.1");
		Assert.Equal("", Shown("Info"));
		Do("StoreController.Change 3", "StoreController.PurchaseGun");
		// Choosing an owned gun selects it without charging.
		Assert.Equal(("Gun already owned", 3), (Shown("Info"), PlayerPrefs.GetInt("gunnumber")));
	}

	[Fact]
	public void Missions()
	{
		Load("Levels", "Unlockedmissions=2 sound=0");
		// Unlockedmissions=2 opens mission 2 only; sound=0 keeps clicks out of the log.
		Assert.Equal(("Mission2unLock", "Mission3Lock"), (Shown("Mission2"), Shown("Mission3")));
		Do("Missions.LoadLevel rocketsScene3", "wait 0.2");
		// Mission 3 is still locked, so no loading screen appears.
		Assert.Equal(("Levels", null), (Application.loadedLevelName, Find("Loading")?.name));
		Do("Missions.LoadLevel rocketsScene2", "wait 0.02");
		// 0.02 seconds into loading the bar reads 25% and its scale is 0.25.
		Assert.Equal(("25%", 0.25f), (Shown("LoadingText"), Get<RectTransform>("LoadingBar").localScale.x));
		Assert.Contains("ad: failed interstitial shown", Debug.log);
		Do("wait 0.1");
		Assert.Equal("rocketsScene2", Application.loadedLevelName);
		Load("Levels");
		Do("Missions.back");
		Assert.Equal("StoreController", Application.loadedLevelName);
		Load("Levels");
		Do("key Escape");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Load("Levels");
		// Menu.scene4 loads mission 4 with no lock check.
		Do("Menu.scene4");
		Assert.Equal("rocketsScene4", Application.loadedLevelName);
	}

	[Fact]
	public void Firing()
	{
		Load("rocketsScene1");
		// Two steps up and one down from 1 leave 1.1, so the steps are 0.1.
		Do("Fire.PlusSlider", "Fire.PlusSlider", "Fire.minusSlider");
		Assert.Equal(1.1f, Get<Slider>("FirePower").value, 3);
		Vector3 topView = Find("TopViewCam").transform.position;
		Assert.Equal(17.23f * 1.21f, topView.z, 1);
		Assert.Equal(20, topView.y);
		Do("wait 1", "Fire.fireRocket");
		// At 45 degrees the forward speed is the launch speed times cos 45.
		Assert.Equal(1.1f * 650 * Time.fixedDeltaTime * Mathf.Cos(45 * Mathf.Deg2Rad), Get<Rigidbody>("Rocket").velocity.z, 3);
		Do("wait 1.2", "Fire.fireRocket");
		// The first rocket is still in the air after 1.2 s and the action camera is on, so the
		// second shot makes no new rocket.
		Assert.Equal((1, "ActionCam"), (Count("Rocket"), Find("ActionCam")?.name));
		Do("Fire.Radar");
		// The radar view hides the Canvas; Space below turns both back.
		Assert.Equal((true, null), (Get<RadarSystem>("Player").enabled, Find("Canvas")?.name));
		Do("key Space");
		Assert.Equal((false, "Canvas"), (Get<RadarSystem>("Player").enabled, Find("Canvas")?.name));
	}

	[Fact]
	public void FiringIsOnceASecondAndLandsAtTheTopViewCamera()
	{
		Load("rocketsScene1");
		Get<Slider>("FirePower").value = 1.9f;
		Do("wait 1", "Fire.fireRocket");
		float predicted = Find("TopViewCam").transform.position.z;
		Find("ActionCam").SetActive(false);
		// Even with the action camera switched off by hand, a shot within the second makes no
		// second rocket.
		Do("Fire.fireRocket");
		Assert.Equal(1, Count("Rocket"));
		Do("wait 5");
		Vector3 blast = Find("Explosion").transform.position;
		// At power 1.9 the shot lands within 2 of the camera's prediction and of the turret, and
		// one rocket's 50 damage halves its health.
		Assert.InRange(blast.z - predicted, -2, 2);
		Assert.InRange(Vector3.Distance(blast, Find("EnemyTurret").transform.position), 0, 2);
		Assert.Equal(50, Get<RWSP_TargetBunker>("EnemyTurret").BunkerHealth);
	}

	[Fact]
	public void MultiBarrelLauncher()
	{
		Load("rocketsScene1");
		Do("Fire1.fireRocket");
		// One rocket per muzzle, in muzzle order.
		Assert.Equal(new[] { -1f, 0, 1 }, Application.objects.Where(g => g.name == "Rocket").Select(g => System.MathF.Round(g.transform.position.x)));
		Assert.Contains("3", Debug.log);
		Do("wait 2");
		GameObject[] shots = Application.objects.Where(g => g.name == "EnemyRocket").ToArray();
		Assert.InRange(shots.Length, 2, 4);
		// Each enemy rocket heads back along -z and a little down.
		Assert.All(shots, s => Assert.True(s.transform.forward.z < -0.99f && s.transform.forward.y < -0.01f));
	}

	[Fact]
	public void AiLauncherHoldsFireAtATargetBehindIt()
	{
		Load("rocketsScene1");
		// Turned to face away from the launcher, the AI turret fires nothing.
		Find("EnemyTurret").transform.localRotation = Quaternion.identity;
		int shots = Count("EnemyRocket") + Count("Explosion");
		Do("wait 3");
		Assert.Equal(shots, Count("EnemyRocket") + Count("Explosion"));
	}

	[Fact]
	public void RocketHit()
	{
		Load("rocketsScene1");
		Do("wait 1", "Fire.fireRocket", "wait 0.5");
		Assert.InRange(Vector3.Angle(Get<Rocket>("Rocket").GetComponentInChildren<RocketProjectileRotation>().transform.forward, Get<Rigidbody>("Rocket").velocity), 0, 2);
		Do("wait 2");
		Assert.Equal((0, "Explosion", 50, 100), (Count("Rocket"), Find("Explosion")?.name,
			Get<RWSP_TargetBunker>("TargetBunker").BunkerHealth, PlayerPrefs.GetInt("cash")));
		Do("Fire.fireRocket", "wait 3");
		Assert.Equal((null, 200), (Find("TargetBunker")?.name, PlayerPrefs.GetInt("cash")));
	}

	[Fact]
	public void RocketPassesRocketsAndPaysOnlyForNamedTargets()
	{
		Load("rocketsScene1");
		GameObject rocket = Get<Fire>("Controller").Rocket;
		// Copies of the prefab are active and keep the name "Rocket", so they count below.
		Object.Instantiate(rocket, new Vector3(30, 40, 0), Quaternion.identity);
		Object.Instantiate(rocket, new Vector3(30, 40, 0), Quaternion.identity);
		Find("TargetBunker").name = "Wall";
		Do("wait 1", "Fire.fireRocket", "wait 3");
		// The fired rocket is gone and the two copies remain; the renamed target still takes 50
		// damage but pays nothing.
		Assert.Equal((2, 50, 0), (Count("Rocket"), Get<RWSP_TargetBunker>("Wall").BunkerHealth, PlayerPrefs.GetInt("cash")));
	}

	[Fact]
	public void ActionCameraLetsThePlayerFireAgain()
	{
		Load("rocketsScene1");
		Do("wait 1", "Fire.fireRocket");
		Assert.NotNull(Find("ActionCam"));
		Do("wait 3");
		// Once the rocket is gone, the camera turns itself off and firing works again.
		Assert.Null(Find("ActionCam"));
		Do("Fire.fireRocket");
		Assert.Equal((1, "ActionCam"), (Count("Rocket"), Find("ActionCam")?.name));
	}

	[Fact]
	public void HealthBar()
	{
		Load("rocketsScene1");
		// 100 health draws 100 × 1280 × 0.00015 = 19.2 wide, and 50 health draws 9.6.
		Assert.Equal(100 * 1280 * 0.00015f, GUI.drawn.Single(d => d.texture.name == "HealthTex").rect.width, 3);
		Do("Fire.Radar");
		Assert.False(Drew("HealthTex"));
		Do("key A", "wait 1", "Fire.fireRocket");
		Assert.False(Drew("HealthTex"));
		Do("wait 3");
		Assert.Equal(50 * 1280 * 0.00015f, GUI.drawn.Single(d => d.texture.name == "HealthTex").rect.width, 3);
		// With the main camera turned to face away, the bar is not drawn.
		Find("MainCamera").transform.localRotation = Quaternion.Euler(0, 180, 0);
		Do("wait 0.02");
		Assert.False(Drew("HealthTex"));
	}

	[Fact]
	public void CamBorder()
	{
		Load("rocketsScene1");
		// The border covers the whole 1280 × 720 screen.
		Assert.Equal(new Rect(0, 0, 1280, 720), GUI.drawn.Single(d => d.texture.name == "CamBorder").rect);
		Do("Fire.Radar");
		Assert.False(Drew("CamBorder"));
	}

	[Fact]
	public void Patrol()
	{
		Load("rocketsScene1");
		Do("wait 3");
		Vector3 stop = Find("Model_Misc_Tank").transform.position;
		// The tank halts about 2 from the middle: its stop at 3, less stopingDistance 1.
		Assert.InRange(Mathf.Abs(stop.x), 1.95f, 2.05f);
		Do("wait 1");
		Assert.Equal(stop, Find("Model_Misc_Tank").transform.position);
	}

	[Fact]
	public void PlaneTurnsRoundEvery14Seconds()
	{
		Load("rocketsScene1");
		// Each check comes 0.1 s after a multiple of 14 seconds, so a turn due then has run, and
		// 14 s later the heading has flipped.
		Do("wait 28.1");
		Assert.Equal(-1, Find("JF17").transform.forward.z, 3);
		Do("wait 14");
		Assert.Equal(1, Find("JF17").transform.forward.z, 3);
	}

	[Fact]
	public void PointerSlider()
	{
		Load("rocketsScene1");
		Do("set Sliders.horSliderValue 2", "wait 0.1");
		// A slider value of 2 puts the pointer at x 20.
		Assert.Equal(20, Find("Pointer").transform.position.x, 3);
	}

	[Fact]
	public void Pause()
	{
		Load("rocketsScene1", "sound=0");
		Assert.Equal(0, AudioListener.volume);
		Do("key Escape", "wait 0.9");
		// The menu shows at once, but time keeps running for about a second: at 0.9 s the scale is
		// still 1, and by 1.1 s it is 0.
		Assert.Equal(("PauseMenu", null, true, 1f), (Find("PauseMenu")?.name, Find("TopBar")?.name, AudioListener.pause, Time.timeScale));
		Do("wait 0.2");
		Assert.Equal(0, Time.timeScale);
		Do("key Escape");
		Assert.Equal((null, "TopBar", 1f), (Find("PauseMenu")?.name, Find("TopBar")?.name, Time.timeScale));
		Do("Pause.next", "Pause.Restart");
		// Both next and Restart load rocketsScene2, so its load is logged twice.
		Assert.Equal(2, Debug.log.Count(l => l == "scene rocketsScene2 loaded"));
		Do("Pause.GameOver", "wait 0.5");
		Assert.Equal(("GameOverDialog", "ad: failed interstitial shown"), (Find("GameOverDialog")?.name, Debug.log.Last()));
		Do("Pause.Menu");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Load("rocketsScene1");
		Do("key Escape", "Pause.Menu");
		// Leaving for the menu while paused unpauses the audio.
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void PauseEndsWithTheGameAndOnlyTheFirstEndShowsAnAd()
	{
		Load("rocketsScene1");
		Do("Pause.GameOver", "key Escape", "wait 1.1", "Pause.Missioncomplete", "wait 0.5");
		// After game over, Escape no longer pauses, and the later mission complete shows no second
		// ad.
		Assert.Equal((1f, null), (Time.timeScale, Find("PauseMenu")?.name));
		Assert.Equal(new[] { "ad: failed interstitial shown" }, Debug.log.Where(l => l.StartsWith("ad:")));
		Load("rocketsScene1");
		Do("key Escape", "wait 1.1", "Pause.Missioncomplete", "Pause.unpause");
		// Unpausing after mission complete leaves time stopped.
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void MissionComplete()
	{
		Load("rocketsScene1");
		DestroyEnemies();
		// Clearing mission 1 unlocks mission 2 and hides the top view camera.
		Assert.Equal(("MissionCompleteDialog", null, 2), (Find("MissionCompleteDialog")?.name, Find("TopViewCam")?.name, PlayerPrefs.GetInt("Unlockedmissions")));
		Assert.Equal("ad: complete interstitial shown", Debug.log.Last());
	}

	[Fact]
	public void MissionCompleteNeverLowersTheUnlockCount()
	{
		Load("rocketsScene1", "Unlockedmissions=3");
		DestroyEnemies();
		// 3 stays 3 from mission 1, and from mission 4 the count stays at 1; each mission still
		// shows its complete ad.
		Assert.Equal(3, PlayerPrefs.GetInt("Unlockedmissions"));
		Load("rocketsScene4", "Unlockedmissions=1");
		DestroyEnemies();
		Assert.Equal(1, PlayerPrefs.GetInt("Unlockedmissions"));
		Assert.Equal(2, Debug.log.Count(l => l == "ad: complete interstitial shown"));
	}
}
