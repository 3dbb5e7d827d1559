// Stand-in for the target asset's bunker script (outside code): health that a rocket's Damage message takes off.
using UnityEngine;

public class RWSP_TargetBunker : MonoBehaviour {

	public float BunkerHealth = 100;

	/// <summary>
	/// At 0 health or below the bunker's GameObject is destroyed.
	/// </summary>
	public void Damage(float amount) {
		BunkerHealth -= amount;
		if (BunkerHealth <= 0)
			Destroy(gameObject);
	}
}
