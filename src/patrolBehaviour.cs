/*
 * Walks a NavMesh agent between randomly picked destination transforms, stopping on arrival and
 * choosing the next one after a short random pause.
 */
using UnityEngine;

public class patrolBehaviour : MonoBehaviour
{
    public Transform[] AllDestinations;
    public NavMeshAgent navAgent;
    private Transform currentDest;

    private bool destSelected = false;
    public int stopingDistance;

    void Awake()
    {
        Invoke("SelectRandomDest", 0);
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
            // The destSelected flag lets one arrival schedule only one new pick, while the agent
            // waits stopped inside stopingDistance.
            if (Vector3.Distance(transform.position , currentDest.position) < stopingDistance && destSelected == true)
            {
                destSelected = false;
                // Integer Random.Range excludes its maximum, so the pause is 2 or 3 seconds.
                Invoke("SelectRandomDest", Random.Range( 2 , 4 ));
                navAgent.Stop(true);
            }
            else if (Vector3.Distance(transform.position, currentDest.position) > stopingDistance)
            {
                navAgent.destination = currentDest.position;
                navAgent.Resume();
            }
        }



    }


    void SelectRandomDest()
    {
        // The integer maximum is exclusive, so every index is valid.
        currentDest = AllDestinations[Random.Range(0, AllDestinations.Length)];
        destSelected = true;
    }

}
