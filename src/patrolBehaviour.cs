using UnityEngine;

public class patrolBehaviour : MonoBehaviour
{
    public Transform[] AllDestinations;
    public NavMeshAgent navAgent;
    private Transform currentDest;

    private bool getInDestSelection = false;
    public int stopingDistance;

    void Awake()
    {
        Invoke("SelectFirstDest", 0);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(currentDest != null)
        {
            if (Vector3.Distance(transform.position , currentDest.position) < stopingDistance && getInDestSelection == true)
            {
                // Cleared so that arrival schedules only one pick while the agent stays in range.
                getInDestSelection = false;
                // Integer Random.Range excludes the upper bound, so the wait is 2 or 3 seconds.
                Invoke("SelectFirstDest", Random.Range( 2 , 4 ));
                navAgent.Stop(true);
            }
            else if (Vector3.Distance(transform.position, currentDest.position) > stopingDistance)
            {
                // Reassigned every frame while still out of range.
                navAgent.destination = currentDest.position;
                navAgent.Resume();
            }
        }



    }


    void SelectFirstDest()
    {
        // The exclusive upper bound keeps the index valid; an empty array makes this throw.
        currentDest = AllDestinations[Random.Range(0, AllDestinations.Length)];
        getInDestSelection = true;
    }

}
