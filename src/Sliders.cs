/*
 * Draws immediate-mode horizontal and vertical sliders. On every OnGUI call it moves the object
 * tagged pointer sideways by twice the horizontal slider's value, and Update looks the pointer up
 * again whenever it is missing.
 */
using UnityEngine;

public class Sliders : MonoBehaviour {

	public GUISkin sk;
	public float horSliderValue;
	public float verSliderValue;
	public GameObject Pointer;
	// Use this for initialization
	void Start () {
		horSliderValue = 0;
		verSliderValue = 0;
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Pointer == null)
		{
			Pointer = GameObject.FindGameObjectWithTag("pointer");
		}
	}
	
	void OnGUI()
	{	
		GUI.skin = sk;
		// The left end of this slider is 4 and the right end is -4.
		horSliderValue = GUI.HorizontalSlider(new Rect(Screen.width*0.01f,Screen.height*0.95f,Screen.width*0.4f,Screen.height*0.1f), horSliderValue, 4.0f, -4.0f);
		verSliderValue = GUI.VerticalSlider(new Rect(Screen.width*0.95f,Screen.height*0.25f,Screen.width*0.1f,Screen.height*0.4f), verSliderValue, 4.0f, -4.0f);

		if(horSliderValue!=0 && Pointer)
		{
		Pointer.transform.position+= new Vector3(horSliderValue*2,0,0);
		}
	}
}
