/*
 * Copies a per-frame flag into a shared WaiterState asset, so anything holding the same asset sees
 * this waiter's state.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "WaiterState", menuName = "Waiter/WaiterState", order = 1)]
public class WaiterState : ScriptableObject
{
    public bool isActive;
}

public class TempWaiterScript : MonoBehaviour
{
    public bool isWaiterActive;
    public WaiterState waiterState;

    // Update is called once per frame
    void Update()
    {
        waiterState.isActive = isWaiterActive;
    }


}
