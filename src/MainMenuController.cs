/*
 * Runs the main menu screen. On load it shows the saved cash and sets the sound and music button
 * sprites from the values stored in PlayerPrefs. Each button handler plays a click before acting,
 * but only when the sound flag is 1. Escape switches between the quit dialog and the menu, unless
 * the help screen is showing; then any key goes back to the menu. The sound and music toggles flip
 * their stored flag between 1 and 0 and swap the matching sprite, so the saved values and button
 * images stay in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour {
	public GameObject quitdialog;
	public  GameObject Menu;
	private bool Quit;
	public Button soundButton;
	public Sprite S_on;
	public Sprite S_off;
	public AudioClip click;
	public GameObject HelpScreen;
	public Button MusicButton;
	public Sprite Music_on;
	public Sprite Music_off;
	public Text DollarText;

	void Awake(){
		// On first run this writes cash as 0, so the key exists from then on.
		if(!PlayerPrefs.HasKey("cash")){
			PlayerPrefs.SetInt("cash", 0);
		}
		DollarText.text = PlayerPrefs.GetInt("cash",0).ToString();
		// A missing key counts as 1, so sound and music start on. A stored value other than 0 or 1
		// matches neither branch and leaves the sprite as set in the scene.
		if(PlayerPrefs.GetInt ("sound",1) == 1){
			soundButton.image.sprite = S_on;
		}else if (PlayerPrefs.GetInt("sound",1) == 0){
			soundButton.image.sprite = S_off;
		}
		
		if(PlayerPrefs.GetInt ("music",1) == 1){
			MusicButton.image.sprite = Music_on;
		}else if (PlayerPrefs.GetInt("music",1) == 0){
			MusicButton.image.sprite = Music_off;
		}
	}
	// Use this for initialization
	void Start () {
		Quit = false;
		if(!isMenuAds){
			Invoke ("startUpADS", 0.5f);
			isMenuAds = true;
		}

	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape) && !HelpScreen.activeInHierarchy){
			// Quit tracks which panel is showing. Dissmissquit resets it to false, so the next
			// Escape opens the dialog again.
			Quit=!Quit;
			if (Quit==true){
				quitdialog.SetActive(true);
				Menu.SetActive(false);
			}else{
				quitdialog.SetActive(false);
				Menu.SetActive(true);
			}
				
			}
		else if (Input.anyKeyDown && HelpScreen.activeInHierarchy){
			back ();
		}

	}
	/// <summary>
	/// Being static, this keeps its value across scene reloads, so Start schedules startUpADS only
	/// once per run of the app.
	/// </summary>
	static bool isMenuAds = false; 
	private void startUpADS(){

	}
	
	public void play (){
		if(PlayerPrefs.GetInt ("sound",1) == 1){
			AudioSource.PlayClipAtPoint(click,new Vector3(0,0,0));
		}
		Application.LoadLevel("StoreController");
	}

	public void Dissmissquit (){
		if(PlayerPrefs.GetInt ("sound",1) == 1){
			AudioSource.PlayClipAtPoint(click,new Vector3(0,0,0));
		}
		Quit=false;
		quitdialog.SetActive(false);
		Menu.SetActive(true);
	}
	
	public void QuitApp (){
		if(PlayerPrefs.GetInt ("sound",1) == 1){
			AudioSource.PlayClipAtPoint(click,new Vector3(0,0,0));
		}
		Application.Quit();
	}
	public void more(){
		if(PlayerPrefs.GetInt ("sound",1) == 1){
			AudioSource.PlayClipAtPoint(click,new Vector3(0,0,0));
		}
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games");
	}
	public void share(){
		if(PlayerPrefs.GetInt ("sound",1) == 1){
			AudioSource.PlayClipAtPoint(click,new Vector3(0,0,0));
		}
	}
	public void sound (){
		if (PlayerPrefs.GetInt ("sound", 1) == 1) {
			PlayerPrefs.SetInt ("sound", 0);
			soundButton.image.sprite = S_off;
		} else if (PlayerPrefs.GetInt ("sound", 1) == 0) {
			AudioListener.volume = 1;
			PlayerPrefs.SetInt ("sound", 1);
			soundButton.image.sprite = S_on;
		}
	}
	public void music(){
		if(PlayerPrefs.GetInt ("music",1) == 1){
			PlayerPrefs.SetInt("music",0);
			MusicButton.image.sprite = Music_off;
			// audio is this GameObject's AudioSource, which is stopped or replayed to match the
			// music flag.
			audio.Stop();
		}else if(PlayerPrefs.GetInt("music",1) == 0){
			AudioListener.volume =1;
			PlayerPrefs.SetInt("music",1);
			MusicButton.image.sprite = Music_on;
			audio.Play();
		}
	}
	public void HelpScreenDialog(){
		if(PlayerPrefs.GetInt ("sound",1) == 1){
			AudioSource.PlayClipAtPoint(click,new Vector3(0,0,0));
		}
			Menu.SetActive(false);
			HelpScreen.SetActive(true);
	}
	public void back (){
		if(PlayerPrefs.GetInt ("sound",1) == 1){
			AudioSource.PlayClipAtPoint(click,new Vector3(0,0,0));
		}
		HelpScreen.SetActive(false);
		Menu.SetActive(true);
	}
	public void facebook(){

	}
	public void Rate(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplegames.airmissionattack");
	}
}
