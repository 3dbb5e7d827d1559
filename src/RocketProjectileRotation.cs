using UnityEngine;

public class RocketProjectileRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Points this child along the parent's flight direction every frame.
		transform.rotation = Quaternion.LookRotation(transform.parent.rigidbody.velocity.normalized);
	}
}
