using UnityEngine;

/// <summary>
/// Sits on the action camera, which a shot turns on: once the rocket in flight is gone, hit or
/// expired, it turns its own GameObject off so that the launcher can fire again.
/// </summary>
public class ActionCamera : MonoBehaviour {

	GameObject rocket;

	void OnEnable () {
		rocket = GameObject.FindGameObjectWithTag("Rocket");
	}

	// Update is called once per frame
	void Update () {
		if (!rocket)
			gameObject.SetActive(false);
	}
}
