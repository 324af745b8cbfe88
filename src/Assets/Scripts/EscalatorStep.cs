/*
 * Moves a step toward its waypoint at 0.05 units per frame and asks the escalator for the next one
 * on arrival.
 */
using UnityEngine;

public class EscalatorStep : MonoBehaviour
{
    public Escalator escalator;
    public Transform waypoint;

    // Update is called once per frame
    void Update()
    {
        if (transform.position == waypoint.position)
            waypoint = escalator.GetNextWaypoint(waypoint.position);
        transform.position = Vector3.MoveTowards(transform.position, waypoint.position, 0.05f);
    }
}
