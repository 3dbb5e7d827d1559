/*
 * Runs a multi-barrel launcher that fires either by hand or by itself. With aifire set, each frame
 * checks every target in targetpsos, and one that is both within maxdistance of firepsos and
 * within 60 degrees of this object's forward triggers AIRocketFire. AIRocketFire is limited to one
 * volley every fireRate seconds by lastShot, and it spawns one rocket per FirePos, aimed at plann
 * once isAiFollow is set. fireRocket fires all barrels at once while ActionCam is off and turns it
 * on with the first. Radar toggles as the key input allows.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fire1 : MonoBehaviour
{
    public Slider FirePower;
    public float Power = 650f;
    /// <summary>
    /// Minimum seconds between AI volleys, compared with lastShot.
    /// </summary>
    private float fireRate = 1.5f;
    
    private float t;
    public GameObject Rocket;
    public GameObject ActionCam;
    public Transform[] FirePos;
    public Transform CenterLauncherPos;

    public Transform Leveler;
    public Transform TopViewCam;
    public float TopViewCamHeight;
    public GameObject Player;
    public bool RadarState;
    public GameObject Canvas;
    public Vector3 RayHitPoint;
    [SerializeField]
    bool aifire;
    /// <summary>
    /// Starting at 0 lets the first AI volley fire once Time.time passes 1.5.
    /// </summary>
    private float lastShot = 0.0f;
    [SerializeField]
    float maxdistance;
    [SerializeField]
    Transform firepsos;
    [SerializeField]
    Transform[] targetpsos;
    public GameObject plann;
    bool isAiFollow;
    public GameObject explodee;
    int targetIndex;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (aifire)
        {
            // targetIndex is set for each target in range, even one outside the angle, so it ends
            // at the last in-range index. Several qualifying targets in one frame call
            // AIRocketFire repeatedly, but only the first passes the rate check.
            for (int i = 0; i < targetpsos.Length; i++)
            {
                // Distance is measured from firepsos, while the angle below is measured from this
                // object's transform.
                if (Vector3.Distance(firepsos.position, targetpsos[i].position) < maxdistance)
                {
                    targetIndex = i;
                    Vector3 toEnemy = targetpsos[i].position - transform.position;
                    float angle = Vector3.Angle(toEnemy, transform.forward);
                    // An unsigned angle, so the allowed cone is 120 degrees wide.
                    if (angle < 60)
                    {
                        // Once set, it stays true for every later volley, since nothing here
                        // clears it.
                        isAiFollow = true;
                        AIRocketFire();

                    }
                }
            }

        }
        if (Input.anyKeyDown && RadarState)
        {
            Radar();
        }
    }
    void AIRocketFire()
    {

        // Example: with lastShot 10, the next volley fires only once Time.time exceeds 11.5.
        if (Time.time > fireRate + lastShot)
        {
            for (int i = 0; i < FirePos.Length; i++)
            {
                GameObject newRocket = (GameObject)Instantiate(Rocket, FirePos[i].position, FirePos[i].rotation);

                if (isAiFollow)
                {
                    // Turning the rocket toward plann before the push makes the force point
                    // straight at it.
                    newRocket.transform.LookAt(plann.transform.position);
                    newRocket.rigidbody.AddForce(newRocket.transform.forward * FirePower.value * Power);
                }
                else
                {
                    newRocket.rigidbody.AddForce(newRocket.transform.forward * FirePower.value * Power);

                }
                t = Time.time;
                Destroy(newRocket, 16);
                // Set inside the loop, but every barrel shares the same Time.time, so the volley
                // completes.
                lastShot = Time.time;
            }
        }
    }
    public void fireRocket()
    {
        // Manual fire has no cooldown; only an active ActionCam blocks it.
        if (!ActionCam.activeInHierarchy)
        {
            print("" + FirePos.Length);
            for (int i = 0; i < FirePos.Length; i++)
            {
                GameObject newRocket = (GameObject)Instantiate(Rocket, FirePos[i].position + new Vector3(0, 0, 0), FirePos[i].rotation);
                // Only the first barrel switches the camera on, so later barrels in the same
                // volley still fire.
                if (i == 0)
                {
                    ActionCam.SetActive(true);
                }
                newRocket.rigidbody.AddForce(newRocket.transform.forward * FirePower.value * Power);
                t = Time.time;
                Destroy(newRocket, 16);
            }
        }
    }

    public void PlusSlider()
    {
        FirePower.value += 0.1f;
    }

    public void minusSlider()
    {
        FirePower.value -= 0.1f;
    }

    /// <summary>
    /// Switching radar off disables RadarSystem and shows Canvas; switching it on does the
    /// opposite.
    /// </summary>
    public void Radar()
    {
        RadarState = !RadarState;

        if (!RadarState)
        {
            Player.GetComponent<RadarSystem>().enabled = false;
            Canvas.SetActive(true);
        }
        else if (RadarState)
        {
            Player.GetComponent<RadarSystem>().enabled = true;
            Canvas.SetActive(false);
        }



    }


}
