/*
 * Handles in-level pause, game over and mission complete, sharing state through static flags.
 * Escape toggles pause. pause hides the top view camera, shows the pause menu and stops time one
 * second later, while unpause cancels that pending stop and restores time. GameOver and
 * Missioncomplete show their dialogs and, guarded by onetime, start at most one ad coroutine
 * between them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class Pause : MonoBehaviour {
	
	/// <summary>
	/// Shared static flags: paused, Gameover and MissionComplete; either of the last two blocks
	/// both pause and unpause. Start resets them because statics survive scene loads.
	/// </summary>
	public static bool paused,Gameover,MissionComplete;
	public GameObject TopBar,PauseMenu,GameOverDialog,MissionCompdialog;


	public AudioClip click;

	public GameObject TopviewCam;
	public bool onetime;
	void Awake () {
		// A saved sound value of 0 mutes all audio for the scene, and a missing value counts as 1.
		if(PlayerPrefs.GetInt("sound",1)==0)
		{
			AudioListener.volume=0;
		}
	}
	void Start () {
		onetime=false;
		paused = false;
		Gameover = false;
		MissionComplete = false;
	}
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if (paused)
			{
				unpause();
			}
			else if(!paused)
			{
				
				pause();
			}
		}
	}
	public void pause()
	{	
		if(PlayerPrefs.GetInt("sound",1)==1)
		{
			AudioSource.PlayClipAtPoint(click,new Vector3(0,0,0));
		}  
		if(Gameover==false && MissionComplete==false)	
		{
			// Acts only while the time scale is exactly 1.
			if(Time.timeScale == 1.0f)
			{
				TopviewCam.SetActive(false);
				Invoke("Stoptime",1.0f);
				paused =true;
				AudioListener.pause  = true;
				PauseMenu.SetActive(true);
				TopBar.SetActive(false);
				StartCoroutine("completepaused");

			}
		}
	}
	void Stoptime()
	{
		Time.timeScale = 0;
	}
	public void unpause()
	{	AdsManager.Instance.HideBannner();
		// The camera comes back on unless the mission is complete, including after game over.
		if(TopviewCam && MissionComplete==false)
		{
			TopviewCam.SetActive(true);
		}
		if(Gameover==false && MissionComplete == false)
		{
			// Restores speed while paused, and drops the stop that pause() set for one second later.
			if(paused)
			{
				CancelInvoke("Stoptime");
				Time.timeScale = 1.0f;
				AudioListener.pause  = false;
				paused =false;
				PauseMenu.SetActive(false);
				TopBar.SetActive(true);
				
			}
		}
	}
	public void Resume()
	{
		if(PlayerPrefs.GetInt("sound",1)==1)
		{
			AudioSource.PlayClipAtPoint(click,new Vector3(0,0,0));
		}  
		unpause();
	}
	public void Menu()
	{
		if(PlayerPrefs.GetInt("sound",1)==1)
		{
			AudioSource.PlayClipAtPoint(click,new Vector3(0,0,0));
		}    

		unpause();
		
		Application.LoadLevel("MainMenu");
	}
	public void Restart()
	{
		if(PlayerPrefs.GetInt("sound",1)==1)
		{
			AudioSource.PlayClipAtPoint(click,new Vector3(0,0,0));
		}   
		unpause();
		
		Application.LoadLevel(Application.loadedLevel);
	}
	public void next()
	{
		if(Application.loadedLevelName == "rocketsScene1")
		{
			Application.LoadLevel("rocketsScene2");
		}
		else if(Application.loadedLevelName == "rocketsScene2")
		{
			Application.LoadLevel("rocketsScene3");
		}
		else if(Application.loadedLevelName == "rocketsScene3")
		{
			Application.LoadLevel("rocketsScene4");
		}
	}
	public void GameOver()
	{
		TopBar.SetActive(false);
		GameOverDialog.SetActive(true);
		Gameover = true;
		if(!onetime)
		{
		onetime=true;
		StartCoroutine("failads");
		}
	}
	public void Missioncomplete()
	{
		TopBar.SetActive(false);
		MissionCompdialog.SetActive(true);
		MissionComplete=true;
		// Because paused is set, a later Escape calls unpause, which leaves the dialog up because
		// MissionComplete blocks it.
		paused=true;
		if(!onetime)
		{
			onetime=true;
			StartCoroutine("completepaused");
		}
	}
	IEnumerator completepaused()
	{
		// Waits 16 yields (a from 0 through 15) before requesting the ad.
		int a=0;
		while(a<=15)
		{
			yield return new WaitForSeconds(0);
			a++;
		}
		 AdsManager.Instance.completeads();
	}
	IEnumerator failads()
	{
		int a=0;
		while(a<=15)
		{
			yield return new WaitForSeconds(0);
			a++;
		}
		AdsManager.Instance.failedads();
	}
}
