using UnityEngine;
using System.Collections;

public class JF17Thunder : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		StartCoroutine(Plane());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private IEnumerator Plane (){	
		while (true){
			yield return new WaitForSeconds(14);
			// Sets absolute angles rather than turning, so any X or Z tilt resets every cycle.
			transform.localEulerAngles = new Vector3(0, 0, 0);		
			yield return new WaitForSeconds(14);		
			transform.localEulerAngles = new Vector3(0, 180, 0);
		}
	}
}
