/*
 * Draws a health bar above this object's root while the radar is off, ActionCam is inactive and
 * the renderer is visible. Update caches the bar's screen position and the radar state, and OnGUI
 * sizes the bar from BunkerHealth.
 */
using UnityEngine;
public class HealthBar : MonoBehaviour {
public Vector2 HealthbarPos;
private float HealthWidth;
public Texture HealthTex;
public GameObject ActionCam;
public Renderer Itself;
public GameObject Controller;
private bool ControllerState;

// Use this for initialization
void Start () {

}
	
// Update is called once per frame
void Update () {
// The point is 0.1 units above the root position.
HealthbarPos = Camera.main.WorldToScreenPoint(this.transform.root.position + new Vector3(0,0.1f,0) );
ControllerState = Controller.GetComponent<Fire>().RadarState;
}

void OnGUI () {
// For example, 100 health on a 1000-pixel-wide screen gives a 15-pixel bar.
HealthWidth = this.gameObject.GetComponent<RWSP_TargetBunker>().BunkerHealth * Screen.width * 0.00015f;
	if(!ActionCam.activeInHierarchy && Itself.isVisible && !ControllerState){
	// GUI y runs downward, so the screen y is flipped against Screen.height and the bar is centred
	// on x.
	GUI.DrawTexture(new Rect(HealthbarPos.x - HealthWidth/2, Screen.height - (HealthbarPos.y) - Screen.height * 0.055f, HealthWidth,Screen.height * 0.009f), HealthTex);
	}


}
}
