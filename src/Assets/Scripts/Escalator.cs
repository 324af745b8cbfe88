/*
 * Holds an ordered loop of waypoints and returns the one after a given position, wrapping from the
 * last back to the first.
 */
using UnityEngine;

public class Escalator : MonoBehaviour
{
    public Transform[] waypoints;

    public Transform GetNextWaypoint(Vector3 pos)
    {
        for (int i = 0; i < waypoints.Length; i++)
        {
            if (pos == waypoints[i].position)
            {
                if (i == waypoints.Length - 1)
                    return waypoints[0];
                else
                    return waypoints[++i];
            }
        }
        // Returns null when pos matches no waypoint.
        return null;
    }
}
