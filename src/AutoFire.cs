/*
 * Runs a launcher that fires on its own timer with whichever of four guns is selected. Start reads
 * the saved gun number, shows the matching gun object and schedules AutoFiring to repeat. Each
 * AutoFiring call spawns one Rocket at every fire point of the active gun, pushes it forward and
 * destroys it after 16 seconds. ChangeGuns swaps the shown gun, and since AutoFiring reads
 * ActiveGunNumber on every call, the next volley uses the new gun's fire points.
 */
using UnityEngine;

public class AutoFire : MonoBehaviour {
    /// <summary>
    /// Force added to each spawned rocket along its own forward axis.
    /// </summary>
    public float Power = 1650f;
    private float t;
    /// <summary>
    /// Spawn points per gun; the array that matches ActiveGunNumber sets how many rockets one
    /// volley spawns.
    /// </summary>
    public Transform[] FirePosGun1;
    public Transform[] FirePosGun2;
    public Transform[] FirePosGun3;
    public Transform[] FirePosGun4;
    public GameObject Gun1;
    public GameObject Gun2;
    public GameObject Gun3;
    public GameObject Gun4;
    public GameObject Rocket;
    /// <summary>
    /// Only 1 to 4 select a gun; any other value shows no gun and fires nothing.
    /// </summary>
    public int ActiveGunNumber;
    void Start() {
        // A missing "gunnumber" key gives 1; only the chosen gun is activated here, and the other
        // three keep their scene state.
        ActiveGunNumber = PlayerPrefs.GetInt("gunnumber", 1);
        if (ActiveGunNumber == 1) {
            Gun1.SetActive(true);
        } else if (ActiveGunNumber == 2) {
            Gun2.SetActive(true);
        } else if (ActiveGunNumber == 3) {
            Gun3.SetActive(true);
        } else if (ActiveGunNumber == 4) {
            Gun4.SetActive(true);
        }

        // The int overload of Random.Range excludes its maximum, so the interval is 6, 7, 8 or 9
        // seconds, drawn once and kept for every later call; the first volley comes after 1
        // second. The string must match the method name exactly.
        InvokeRepeating("AutoFiring", 1f, Random.Range(6, 10)); // sec, sec, random
    }

    // Update is called once per frame
    void Update() {
    }

    void AutoFiring() {
        if (ActiveGunNumber == 1) {
            for (int i = 0; i < FirePosGun1.Length; i++) {
                // Position and rotation come from the fire point, so its forward axis sets the
                // push direction.
                GameObject newRocket = (GameObject)Instantiate(Rocket, FirePosGun1[i].position, FirePosGun1[i].rotation);
                newRocket.rigidbody.AddForce(newRocket.transform.forward * Power);
                t = Time.time;
                Destroy(newRocket, 16);
            }

        } else if (ActiveGunNumber == 2) {
            for (int i = 0; i < FirePosGun2.Length; i++) {
                GameObject newRocket = (GameObject)Instantiate(Rocket, FirePosGun2[i].position, FirePosGun2[i].rotation);
                newRocket.rigidbody.AddForce(newRocket.transform.forward * Power);
                t = Time.time;
                Destroy(newRocket, 16);
            }
        } else if (ActiveGunNumber == 3) {
            for (int i = 0; i < FirePosGun3.Length; i++) {
                GameObject newRocket = (GameObject)Instantiate(Rocket, FirePosGun3[i].position, FirePosGun3[i].rotation);
                newRocket.rigidbody.AddForce(newRocket.transform.forward * Power);
                t = Time.time;
                Destroy(newRocket, 16);
            }
        } else if (ActiveGunNumber == 4) {
            for (int i = 0; i < FirePosGun4.Length; i++) {
                GameObject newRocket = (GameObject)Instantiate(Rocket, FirePosGun4[i].position, FirePosGun4[i].rotation);
                newRocket.rigidbody.AddForce(newRocket.transform.forward * Power);
                t = Time.time;
                Destroy(newRocket, 16);
            }
        }
    }

    /// <summary>
    /// Every gun is hidden first so at most one stays shown, even when x matches none.
    /// </summary>
    public void ChangeGuns(int x) {
        Gun1.SetActive(false);
        Gun2.SetActive(false);
        Gun3.SetActive(false);
        Gun4.SetActive(false);
        ActiveGunNumber = x;
        if (ActiveGunNumber == 1) {
            Gun1.SetActive(true);
        } else if (ActiveGunNumber == 2) {
            Gun2.SetActive(true);
        } else if (ActiveGunNumber == 3) {
            Gun3.SetActive(true);
        } else if (ActiveGunNumber == 4) {
            Gun4.SetActive(true);
        }

    }


}
