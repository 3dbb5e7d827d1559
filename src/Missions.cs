/*
 * Drives the mission select screen. Start swaps in unlocked sprites for missions 2–4 from the
 * saved Unlockedmissions count, LoadLevel starts an async scene load only when that count allows
 * the chosen mission, and OnGUI mirrors the load's progress on a text label and a bar. Escape
 * returns to MainMenu and back opens the StoreController scene, each with a click sound when sound
 * is on.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class Missions : MonoBehaviour {
	AsyncOperation async;
	public Text Loadingtext;

	public Image LoadingBar;

	public Button Mission2;
	public Button Mission3;
	public Button Mission4;


	public Sprite Mission2unLock;
	public Sprite Mission3unLock;
	public Sprite Mission4unLock;
	

	public AudioClip click;

	public GameObject loadings;
	// Use this for initialization
	void Start () {
	
		// With no saved value the count reads as 1, so only mission 1 shows as open, and each
		// higher count also unlocks every lower mission.
		if(PlayerPrefs.GetInt("Unlockedmissions",1)==4)
		{
			Mission2.image.sprite =Mission2unLock;
			Mission3.image.sprite =Mission3unLock;
			Mission4.image.sprite =Mission4unLock;
			
		}
		else if(PlayerPrefs.GetInt("Unlockedmissions",1)==3)
		{
			Mission2.image.sprite =Mission2unLock;
			Mission3.image.sprite =Mission3unLock;
			
		}
		else if(PlayerPrefs.GetInt("Unlockedmissions",1)==2)
		{
			Mission2.image.sprite =Mission2unLock;
			
		}
	}
	
	// Update is called once per frame
	void Update () {
	if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(PlayerPrefs.GetInt("sound",1)==1)
			{
				AudioSource.PlayClipAtPoint(click,new Vector3(0,0,0));
			}  
			Application.LoadLevel("MainMenu");
		}
		
	}
	public void back()
	{
		if(PlayerPrefs.GetInt("sound",1)==1)
		{
			AudioSource.PlayClipAtPoint(click,new Vector3(0,0,0));
		}
		Application.LoadLevel("StoreController");
		
	}
	public void LoadLevel(string name)
	{
		if(PlayerPrefs.GetInt("sound",1)==1)
		{
			AudioSource.PlayClipAtPoint(click,new Vector3(0,0,0));
		}
		// Mission N needs Unlockedmissions of at least N, and a missing value reads as 0 here.
		// rocketsScene1 is always allowed, and a locked or unknown name does nothing beyond the
		// click sound.
		if(name=="rocketsScene2"&&PlayerPrefs.GetInt("Unlockedmissions",0)>=2)
		{
			loadings.SetActive(true);
			AdsManager.Instance.failedads();
			async=Application.LoadLevelAsync(name);
			Load();
		}
		else if(name=="rocketsScene3"&&PlayerPrefs.GetInt("Unlockedmissions",0)>=3)
		{
			loadings.SetActive(true);
			AdsManager.Instance.failedads();
			async=Application.LoadLevelAsync(name);
			Load();
		}
		else if(name=="rocketsScene4"&&PlayerPrefs.GetInt("Unlockedmissions",0)>=4)
		{
			loadings.SetActive(true);
			AdsManager.Instance.failedads();
			async=Application.LoadLevelAsync(name);
			Load();
		}
		else if(name=="rocketsScene1")
		{
			loadings.SetActive(true);
			async=Application.LoadLevelAsync(name);
			AdsManager.Instance.failedads();
			Load();
		}
	}

	IEnumerator Load()
	{
		yield return async;
	}
	void OnGUI()
	{
		if(async!=null)
		{
			// Progress is cut to a whole percent: 0.456 becomes 45, shown as "45%" with the bar's
			// x scale at 0.45.
			double number=async.progress*100;
			number=(int)number;
			
			Loadingtext.text=""+number+"%";
			LoadingBar.rectTransform.localScale = new Vector3((float)number/100, LoadingBar.rectTransform.localScale.y, LoadingBar.rectTransform.localScale.y);


		}

	}
}
