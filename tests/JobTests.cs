// The jobs of ../shared/jobs.md, one short test each, then the rules they rest on. Each test loads the host's
// scene and plays it through the host's commands. The engine's state is shared, so the tests run one at a time.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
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
		foreach (string[] pair in saved.Split(' ', System.StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=')))
			PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
		Application.LoadLevel(scene);
		Do("wait 0.04");
	}
	static GameObject Find(string name) => Application.objects.Find(g => g.name == name && g.activeInHierarchy);
	static T Get<T>(string name) where T : Component => Find(name).GetComponent<T>();
	static int Count(string name) => Application.objects.Count(g => g.name == name);
	static string Shown(string name) => Get<Text>(name)?.text ?? Get<Image>(name).sprite.name;
	static bool Drew(string texture) => GUI.drawn.Any(d => d.texture.name == texture);
	static void DestroyEnemies()
	{
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
			enemy.SendMessage("Damage", 100f, SendMessageOptions.DontRequireReceiver);
		Do("wait 0.5");
	}

	[Fact]
	public void Store()
	{
		Load("StoreController", "cash=30000 gp3=1");
		Assert.Equal(("30000", "10000", "Gun1Description", "Missions", "gun3prchsd"),
			(Shown("DollarText"), Shown("Price"), Shown("GunDescription"), Shown("Buy"), Shown("Gun3")));
		Do("StoreController.Change 4");
		Assert.Equal(("25000", "Gun4Description", "Purchase"), (Shown("Price"), Shown("GunDescription"), Shown("Buy")));
		Assert.Equal(("GunModel4", null), (Find("GunModel4")?.name, Find("GunModel1")?.name));
		Do("StoreController.LoadLevel");
		Assert.Equal((5000, 1, 4), (PlayerPrefs.GetInt("cash"), PlayerPrefs.GetInt("gp4"), PlayerPrefs.GetInt("gunnumber")));
		Assert.Equal(("Missions", "gun4prchsd"), (Shown("Buy"), Shown("Gun4")));
		Do("wait 1.5");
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
		Assert.Equal(("You Don't have enough money", 16000, false), (Shown("Info"), PlayerPrefs.GetInt("cash"), PlayerPrefs.HasKey("gunnumber")));
		Assert.Equal("StoreController", Application.loadedLevelName);
		Do("wait 3.1");
		Assert.Equal("", Shown("Info"));
		Do("StoreController.Change 3", "StoreController.PurchaseGun");
		Assert.Equal(("Gun already owned", 3), (Shown("Info"), PlayerPrefs.GetInt("gunnumber")));
	}

	[Fact]
	public void ActionCameraLetsThePlayerFireAgain()
	{
		Load("rocketsScene1");
		Do("wait 1", "Fire.fireRocket");
		Assert.NotNull(Find("ActionCam"));
		Do("wait 3");
		Assert.Null(Find("ActionCam"));
		Do("Fire.fireRocket");
		Assert.Equal((1, "ActionCam"), (Count("Rocket"), Find("ActionCam")?.name));
	}
}
