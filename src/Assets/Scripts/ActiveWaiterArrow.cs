/*
 * Each frame, moves this screen-space marker over the followed waiter, shifted by a world-space
 * offset.
 */
using UnityEngine;

public class ActiveWaiterArrow : MonoBehaviour
{
    public WaiterMovement follow;
    public Vector3 offSet;

    private void Update()
    {
        if (follow != null)
            transform.position = Camera.main.WorldToScreenPoint(follow.transform.position + offSet);
    }
}
