using UnityEngine;
using UnityEngine.UI;
public class Menu : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Each sceneN handler loads its mission scene directly, with no unlock check.
	/// </summary>
	public void scene1(){
		Application.LoadLevel("rocketsScene1");
	}
	public void scene2(){
		Application.LoadLevel("rocketsScene2");
	}
	public void scene3(){
		Application.LoadLevel("rocketsScene3");
	}
	public void scene4(){
		Application.LoadLevel("rocketsScene4");
	}
	private void LoadScene(){

	}
}
