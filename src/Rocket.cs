/*
 * When a rocket hits anything not tagged Rocket, it deals damage, spawns an explosion and removes
 * itself.
 */
using UnityEngine;

public class Rocket : MonoBehaviour {

	public GameObject Explosion;

	public float RocketDamage;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag != "Rocket")
		{
			Detonate(other.collider);
			Instantiate(Explosion, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
	}
	public void Detonate(Collider hit)
	{
		if (hit != null)
		{
			// An object without a Damage method ignores the message instead of raising an error.
			hit.gameObject.SendMessage("Damage", RocketDamage, SendMessageOptions.DontRequireReceiver);
		}
		// Hitting an object with one of these five names adds 100 to the saved cash.
		if(hit.gameObject.name == "TargetBunker"||hit.gameObject.name == "Model_Misc_Tank"||
		   hit.gameObject.name == "EnemyTurret"||hit.gameObject.name == "BigShip"||
		   hit.gameObject.name == "PIBBER_L")
		{
			PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash")+100);
		}
	}

}
