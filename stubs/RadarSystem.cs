// Stand-in for the radar overlay asset (outside code): its callers only switch it on and off through enabled.
using UnityEngine;

public class RadarSystem : MonoBehaviour {
}
