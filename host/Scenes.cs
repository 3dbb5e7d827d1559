// The game's scenes, built in code with only the objects and field values that the scripts use. Missing art is a
// blank placeholder with a name. Registration order is the build index.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
	/// <summary>
	/// Runs before Host's first use, so every scene is registered before Start loads MainMenu. The
	/// build indices are MainMenu 0, StoreController 1, Levels 2 and rocketsScene1 to 4 as 3 to 6,
	/// and all four missions share one builder.
	/// </summary>
	static Host()
	{
		Application.AddScene("MainMenu", MainMenu);
		Application.AddScene("StoreController", Store);
		Application.AddScene("Levels", Levels);
		for (int i = 1; i <= 4; i++)
			Application.AddScene("rocketsScene" + i, Mission);
	}

	/// <summary>
	/// A new GameObject joins the scene list as it is built. The tag is set first and the active
	/// state last, so a child made inactive is built inside its parent.
	/// </summary>
	static GameObject Go(string name, GameObject parent = null, bool active = true, string tag = "Untagged", Vector3 at = default)
	{
		GameObject g = new GameObject(name) { tag = tag };
		// Uses Object's bool conversion, so a null or destroyed parent leaves the object at the
		// root.
		if (parent)
			g.transform.parent = parent.transform;
		g.transform.localPosition = at;
		g.SetActive(active);
		return g;
	}
	static T Add<T>(string name, GameObject parent = null, string tag = "Untagged", Vector3 at = default) where T : Component, new() =>
		Go(name, parent, true, tag, at).AddComponent<T>();
	/// <summary>
	/// A blank asset whose name is all that Show and the tests read.
	/// </summary>
	static T Art<T>(string name) where T : Object, new() => new T { name = name };
	static Button Btn(string name, Sprite sprite = null, GameObject parent = null)
	{
		// The Image goes on the button's own object and becomes button.image, so a later sprite
		// swap shows on that object. The sprite may stay null.
		Button button = Add<Button>(name, parent);
		button.image = button.gameObject.AddComponent<Image>();
		button.image.sprite = sprite;
		return button;
	}
	/// <summary>Takes the object and its children out of the scene.</summary>
	static GameObject Prefab(GameObject g)
	{
		// Removes the object and every descendant, found by their shared root, from the scene
		// list. They stay whole for Instantiate to copy but are no longer updated or found by tag
		// or name.
		Application.objects.RemoveAll(o => o.transform.root == g.transform);
		return g;
	}
	static Transform Muzzle(GameObject parent, float x, float y, float z, float pitch)
	{
		Transform point = Go("FirePoint", parent, at: new Vector3(x, y, z)).transform;
		// Euler's x pitches down, so the pitch is negated to aim up. With pitch 45 the point's
		// forward is (0, 0.71, 0.71).
		point.localRotation = Quaternion.Euler(-pitch, 0, 0);
		return point;
	}
	static GameObject RocketPrefab(string tag)
	{
		// The name equals the tag, "Rocket" or "EnemyRocket"; ActionCamera finds a shot by this
		// tag, and the tests count shots by this name.
		GameObject rocket = Go(tag, tag: tag);
		rocket.AddComponent<Rigidbody>();
		// Only the player's rockets can be hit: a turret's volley, aimed at one point, would blow itself up.
		if (tag == "Rocket")
			rocket.AddComponent<Collider>().radius = 0.3f;
		Rocket script = rocket.AddComponent<Rocket>();
		// The explosion is taken out of the scene at once, so only the copies Rocket makes appear.
		script.Explosion = Prefab(Go("Explosion"));
		script.RocketDamage = 50;
		// The model is a child, so RocketProjectileRotation turns it apart from the rocket's body;
		// the tests check that it faces the velocity.
		Go("RocketModel", rocket).AddComponent<RocketProjectileRotation>();
		return Prefab(rocket);
	}
	/// <summary>
	/// Sets a private instance field as the inspector would for a serialized field. The field must
	/// exist on the script's own type.
	/// </summary>
	static void Inspector(object script, string field, object value) =>
		script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);

	static void MainMenu()
	{
		MainMenuController menu = Add<MainMenuController>("MainMenuController");
		menu.gameObject.AddComponent<AudioSource>().clip = Art<AudioClip>("MenuMusic");
		menu.click = Art<AudioClip>("click");
		menu.Menu = Go("Menu");
		// Both dialogs start hidden, and the menu scripts switch them.
		menu.quitdialog = Go("QuitDialog", active: false);
		menu.HelpScreen = Go("HelpScreen", active: false);
		menu.S_on = Art<Sprite>("S_on");
		menu.S_off = Art<Sprite>("S_off");
		menu.Music_on = Art<Sprite>("Music_on");
		menu.Music_off = Art<Sprite>("Music_off");
		menu.soundButton = Btn("SoundButton", parent: menu.Menu);
		menu.MusicButton = Btn("MusicButton", parent: menu.Menu);
		// A child of Menu, so the cash text goes with the menu when it hides.
		menu.DollarText = Add<Text>("DollarText", menu.Menu);
	}

	static void Store()
	{
		StoreController store = Add<StoreController>("StoreController");
		store.DollarText = Add<Text>("DollarText");
		store.Price = Add<Text>("Price");
		store.Info = Add<Text>("Info");
		store.GunDescription = Add<Image>("GunDescription");
		store.Gun1Description = Art<Sprite>("Gun1Description");
		store.Gun2Description = Art<Sprite>("Gun2Description");
		store.Gun3Description = Art<Sprite>("Gun3Description");
		store.Gun4Description = Art<Sprite>("Gun4Description");
		store.Missions = Art<Sprite>("Missions");
		store.Purchase = Art<Sprite>("Purchase");
		store.gun2prchsd = Art<Sprite>("gun2prchsd");
		store.gun3prchsd = Art<Sprite>("gun3prchsd");
		store.gun4prchsd = Art<Sprite>("gun4prchsd");
		store.Buy = Btn("Buy");
		store.Gun2 = Btn("Gun2", Art<Sprite>("gun2"));
		store.Gun3 = Btn("Gun3", Art<Sprite>("gun3"));
		store.Gun4 = Btn("Gun4", Art<Sprite>("gun4"));
		store.PriceButton = Go("PriceButton");

		// Tagged Player and holds AutoFire; its four gun models start inactive, with one shown by
		// the store.
		AutoFire showroom = Add<AutoFire>("Showroom", tag: "Player");
		showroom.Rocket = RocketPrefab("Rocket");
		// Gun n gets n fire points one unit apart at x 0 to n-1, height 1, pitched 30 degrees up.
		// Gun 3 has points at x 0, 1 and 2.
		GameObject Gun(int number, out Transform[] firePoints)
		{
			GameObject gun = Go("GunModel" + number, showroom.gameObject, false);
			firePoints = Enumerable.Range(0, number).Select(i => Muzzle(gun, i, 1, 0, 30)).ToArray();
			return gun;
		}
		showroom.Gun1 = Gun(1, out showroom.FirePosGun1);
		showroom.Gun2 = Gun(2, out showroom.FirePosGun2);
		showroom.Gun3 = Gun(3, out showroom.FirePosGun3);
		showroom.Gun4 = Gun(4, out showroom.FirePosGun4);
	}

	static void Levels()
	{
		Missions missions = Add<Missions>("Missions");
		missions.click = Art<AudioClip>("click");
		missions.loadings = Go("Loading", active: false);
		missions.Loadingtext = Add<Text>("LoadingText", missions.loadings);
		GameObject bar = new GameObject("LoadingBar");
		// The RectTransform replaces the default Transform (Attach swaps Transforms), so
		// Image.rectTransform finds it. Its parent is set after the swap so the bar hangs under
		// Loading.
		bar.AddComponent<RectTransform>().parent = missions.loadings.transform;
		missions.LoadingBar = bar.AddComponent<Image>();
		missions.Mission2 = Btn("Mission2", Art<Sprite>("Mission2Lock"));
		missions.Mission3 = Btn("Mission3", Art<Sprite>("Mission3Lock"));
		missions.Mission4 = Btn("Mission4", Art<Sprite>("Mission4Lock"));
		missions.Mission2unLock = Art<Sprite>("Mission2unLock");
		missions.Mission3unLock = Art<Sprite>("Mission3unLock");
		missions.Mission4unLock = Art<Sprite>("Mission4unLock");
		// The Menu script rides on its own object beside Missions.
		Add<Menu>("Menu");
	}

	/// <summary>The four missions. Fired at 45 degrees from height 1, a rocket at FirePower p comes back to height 1
	/// about 17.2 p² ahead, so the bunker falls at 1, the tank at 1.5 and the turret at 1.9.</summary>
	static void Mission()
	{
		GameObject canvas = Go("Canvas");
		GameObject topBar = Go("TopBar", canvas);
		Slider power = Add<Slider>("FirePower", topBar);
		// The range is set before the value, because Slider clamps on every set.
		power.minValue = 0.5f;
		power.maxValue = 2;
		power.value = 1;
		// Starts off; a shot turns it on, and ActionCamera turns it off again once no "Rocket" is
		// active.
		GameObject actionCam = Go("ActionCam", active: false);
		actionCam.AddComponent<Camera>();
		actionCam.AddComponent<ActionCamera>();
		GameObject player = Go("Player", tag: "Player");
		// The radar stays off until a script enables it.
		player.AddComponent<RadarSystem>().enabled = false;
		Add<Camera>("PlayerCamera", player).gameObject.AddComponent<CamBorder>().Cambrdr = Art<Texture>("CamBorder");
		// Five up and ten back, tilted 10 degrees down toward the field.
		Add<Camera>("MainCamera", tag: "MainCamera", at: new Vector3(0, 5, -10)).transform.localRotation = Quaternion.Euler(10, 0, 0);
		// One prefab serves Fire's two rocket fields and Fire1.
		GameObject rocket = RocketPrefab("Rocket");

		GameObject launcher = Go("Launcher");
		// A child of Launcher 20 up, pitched 90 degrees to look straight down. The tests expect it
		// to move to the shot's predicted landing, at 17.23 × 1.1² ≈ 20.8 for power 1.1.
		GameObject topView = Go("TopViewCam", launcher, at: new Vector3(0, 20, 0));
		topView.transform.localRotation = Quaternion.Euler(90, 0, 0);
		topView.AddComponent<Camera>();
		GameObject controller = Go("Controller");
		Fire fire = controller.AddComponent<Fire>();
		fire.FirePower = power;
		fire.Rocket = fire.RocketActnCm3 = rocket;
		fire.ActionCam = actionCam;
		fire.Player = player;
		fire.Canvas = canvas;
		// The 45-degree muzzle at height 1 on which the ranges in the summary above rest.
		fire.FirePos = Muzzle(launcher, 0, 1, 0, 45);
		fire.Leveler = Go("Leveler", launcher).transform;
		fire.TopViewCam = topView.transform;
		fire.TopViewCamHeight = 20;
		Pause pause = controller.AddComponent<Pause>();
		pause.TopBar = topBar;
		pause.PauseMenu = Go("PauseMenu", canvas, false);
		pause.GameOverDialog = Go("GameOverDialog", canvas, false);
		pause.MissionCompdialog = Go("MissionCompleteDialog", canvas, false);
		pause.click = Art<AudioClip>("click");
		pause.TopviewCam = topView;
		controller.AddComponent<MissionCompleteController>().TopviewCam = topView;

		// Three muzzles at x -1, 0 and 1, so one shot gives three rockets side by side.
		Fire1 multi = Add<Fire1>("MultiLauncher");
		multi.FirePower = power;
		multi.Rocket = rocket;
		multi.ActionCam = actionCam;
		multi.Player = player;
		multi.Canvas = canvas;
		multi.FirePos = new[] { -1, 0, 1 }.Select(x => Muzzle(multi.gameObject, x, 1, 0, 45)).ToArray();

		GameObject Target(string name, float z, float radius)
		{
			// Each target is tagged Enemy at height 1 and carries the Damage receiver. Its
			// collider radius sets how near a rocket must come.
			GameObject target = Go(name, tag: "Enemy", at: new Vector3(0, 1, z));
			target.AddComponent<Collider>().radius = radius;
			target.AddComponent<RWSP_TargetBunker>();
			return target;
		}
		// At 17.2, the range for power 1.
		GameObject bunker = Target("TargetBunker", 17.2f, 2);
		// The health bar needs the action camera, a renderer and the controller that owns Fire and
		// Pause.
		HealthBar health = bunker.AddComponent<HealthBar>();
		health.HealthTex = Art<Texture>("HealthTex");
		health.ActionCam = actionCam;
		health.Itself = bunker.AddComponent<Renderer>();
		health.Controller = controller;

		// At 38.8, the range for power 1.5, since 17.2 × 1.5² ≈ 38.7.
		GameObject tank = Target("Model_Misc_Tank", 38.8f, 3);
		patrolBehaviour patrol = tank.AddComponent<patrolBehaviour>();
		patrol.navAgent = tank.AddComponent<NavMeshAgent>();
		patrol.navAgent.speed = 1;
		// The destination starts at the tank's own position.
		patrol.navAgent.destination = tank.transform.position;
		patrol.stopingDistance = 1;
		// Two stops at x -3 and 3 on the tank's line. With stopingDistance 1 it halts about 2 from
		// the middle, which is what the tests check.
		patrol.AllDestinations = new[] { -3f, 3f }.Select(x => Go("TankStop", at: new Vector3(x, 1, 38.8f)).transform).ToArray();

		// At 62.2, the range for power 1.9 (17.2 × 1.9² ≈ 62.1), and turned 180 degrees to face
		// back along -z toward the launcher.
		GameObject turret = Target("EnemyTurret", 62.2f, 2);
		turret.transform.localRotation = Quaternion.Euler(0, 180, 0);
		Fire1 ai = turret.AddComponent<Fire1>();
		ai.FirePower = turret.AddComponent<Slider>();
		// maxValue comes first: with the default maximum of 1, the value 1.5 would clamp to 1.
		ai.FirePower.maxValue = 2;
		ai.FirePower.value = 1.5f;
		ai.Rocket = RocketPrefab("EnemyRocket");
		ai.ActionCam = actionCam;
		ai.plann = launcher;
		// Local z 3 lies ahead of the turned turret, so the level muzzles sit at world z 59.2, x
		// -1.5 and 1.5.
		ai.FirePos = new[] { -1.5f, 1.5f }.Select(x => Muzzle(turret, x, 1, 3, 0)).ToArray();
		// The AI's private settings. The launcher stands about 62.2 away, inside maxdistance 70.
		Inspector(ai, "aifire", true);
		Inspector(ai, "maxdistance", 70f);
		Inspector(ai, "firepsos", turret.transform);
		Inspector(ai, "targetpsos", new[] { launcher.transform });

		Add<JF17Thunder>("JF17", at: new Vector3(0, 30, 40));
		// The skinned slider whose value moves the object tagged "pointer".
		Add<Sliders>("Sliders").sk = Art<GUISkin>("SliderSkin");
		Go("Pointer", tag: "pointer");
	}
}
