/*
 * Drives a player launcher with one fire point, a power slider and a top-down aiming camera. Each
 * frame, unless aifire is set, a key press can leave radar mode, and TopViewCam is moved out to
 * the predicted landing distance and held a fixed height above the ground below it. fireRocket
 * spawns a rocket whose force scales with the slider, with a one-second cooldown, and turns on
 * ActionCam. No new shot is fired while ActionCam is active. Radar swaps between the Player's
 * RadarSystem and the Canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fire : MonoBehaviour
{
    public Slider FirePower;
    public float Power = 650f;

    private float t;
    public GameObject Rocket;
    public GameObject ActionCam;
    public Transform FirePos;
    public Transform Leveler;
    public Transform TopViewCam;
    public float TopViewCamHeight;
    public GameObject RocketActnCm3;
    public GameObject Player;
    public bool RadarState;
    public GameObject Canvas;
    public Vector3 RayHitPoint;
    [SerializeField]
    bool aifire;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (aifire)
            return;

        // Radar runs only while RadarState is true, so from here a key press can switch radar mode
        // off but never on.
        if (Input.anyKeyDown && RadarState)
        {
            Radar();
        }

        // Local z is set to the predicted range, so the camera sits over the estimated landing
        // point ahead of its parent.
        if (TopViewCam)
            TopViewCam.localPosition = new Vector3(TopViewCam.localPosition.x, TopViewCam.localPosition.y, CalculateMaximumRange());


        if (TopViewCam)
        {
            RaycastHit hit;
            // On a hit, the camera's height follows the ground plus TopViewCamHeight, and the hit
            // point is kept in RayHitPoint.
            if (Physics.Raycast(TopViewCam.position, TopViewCam.forward, out hit))
            {
                RayHitPoint = hit.point;
                TopViewCam.localPosition = new Vector3(TopViewCam.localPosition.x, hit.point.y + TopViewCamHeight, TopViewCam.localPosition.z);
                Debug.DrawLine(TopViewCam.position, hit.point, Color.green);
            }
            else
            {
                // With nothing below, the camera rises 1 unit per frame until its ray hits
                // something.
                TopViewCam.localPosition = new Vector3(TopViewCam.localPosition.x, TopViewCam.localPosition.y + 1f, TopViewCam.localPosition.z);
            }
        }
    }

    /// <summary>
    /// Example: slider 1, Power 650, fixedDeltaTime 0.02 gives V 13; at 45 degrees sin times cos is
    /// 0.5, so 2 times 169 times 0.5 over 9.81 is about 17.2 units.
    /// </summary>
    private float CalculateMaximumRange()
    {
        float g = Physics.gravity.y;  // Gravitational Constant
        // start: initial velocity of projectile, which is calculated from forward power;					
        float V = FirePower.value * Power * Time.fixedDeltaTime;
        // Vector3.Angle is unsigned, from 0 to 180 degrees.
        float sigma = (Vector3.Angle(FirePos.forward, Leveler.forward)) * Mathf.Deg2Rad; //angle between FirePos.forward and ground level.
        // Abs turns the result positive, since g is negative under downward gravity.
        return (Mathf.Abs((2 * (V * V) * Mathf.Sin(sigma) * Mathf.Cos(sigma) / (g)))); // simplified version of dX = V^2.Sin(2.sigma)/g
    }

    public void fireRocket()
    {
        if (!ActionCam.activeInHierarchy)
        {
            // Cooldown: a shot within 1 second of the last one is ignored.
            if (t + 1 > Time.time)
                return;
            int rnd = Random.Range(1, 10);
            GameObject newRocket;
            if (rnd > 0)
            {
                newRocket = (GameObject)Instantiate(Rocket, FirePos.position, FirePos.rotation);
                ActionCam.SetActive(true);
            }
            else
            {
                newRocket = (GameObject)Instantiate(RocketActnCm3, FirePos.position, FirePos.rotation);
            }
            // The same slider product that CalculateMaximumRange uses, so the preview matches the
            // shot.
            newRocket.rigidbody.AddForce(newRocket.transform.forward * FirePower.value * Power);
            t = Time.time;
            Destroy(newRocket, 16);
        }
    }

    public void PlusSlider()
    {
        // A Unity Slider clamps its value to its own min and max.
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
