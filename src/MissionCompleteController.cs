/*
 * Each frame this counts objects tagged Enemy. The first time none remain, it shows mission
 * complete through the Pause component on the same object and hides the top view camera. It also
 * raises the saved Unlockedmissions value to open the next scene: for example, clearing
 * rocketsScene2 lifts 2 to 3.
 */
using UnityEngine;

public class MissionCompleteController : MonoBehaviour {
	public GameObject[] Enemies;

	public int CurrentEnemies;

	public GameObject TopviewCam;

	bool winHandled;
	void Start () {
		Enemies = GameObject.FindGameObjectsWithTag("Enemy");
	}
	
	// Update is called once per frame
	void Update () {
		Enemies = GameObject.FindGameObjectsWithTag("Enemy");
		CurrentEnemies = Enemies.Length;

		if(CurrentEnemies==0&&winHandled==false)
		{
			gameObject.GetComponent<Pause>().Missioncomplete();
			TopviewCam.SetActive(false);
			// The value is only ever raised, and clearing rocketsScene4 unlocks nothing.
			if (Application.loadedLevelName == "rocketsScene1" && PlayerPrefs.GetInt("Unlockedmissions") < 2)
			{
				PlayerPrefs.SetInt("Unlockedmissions", 2);
			}
			else if (Application.loadedLevelName == "rocketsScene2" && PlayerPrefs.GetInt("Unlockedmissions") < 3)
			{
				PlayerPrefs.SetInt("Unlockedmissions", 3);
			}
			else if (Application.loadedLevelName == "rocketsScene3" && PlayerPrefs.GetInt("Unlockedmissions") < 4)
			{
				PlayerPrefs.SetInt("Unlockedmissions", 4);
			}
			// winHandled keeps this block to one run, since the count stays zero on later frames.
			winHandled=true;
		}
	}
}
