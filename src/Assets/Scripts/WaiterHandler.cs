/*
 * Spawns each player's waiters into one list per player and lets gamepads 1 to 3 cycle which
 * waiter each player controls. Only the waiter at activeWaiter[player] has its WaiterMovement
 * enabled, and that player's arrow follows it. New waiters go to the player with the fewest, in a
 * row along x, and each switch re-aims the camera at the outermost active waiters.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaiterHandler : MonoBehaviour
{
    public GameObject[] foodObjects;
    public GameObject waiterObject;
    public GameObject arrowObject;
    int noOfPlayers;
    public Color[] playerColors;
    public Sprite[] bowTies;
    public float spawnInterval;
    public float spawnHeight;
    CameraMovement cam;
    ActiveWaiterArrow[] arrows;

    List<WaiterMovement>[] waiters;
    int[] activeWaiter;
    // Use this for initialization
    void Start()
    {
        // Needs a GlobalVariables instance and a player count of at least 1, since later code
        // indexes waiters[0].
        noOfPlayers = FindObjectOfType<GlobalVariables>().noOfPlayers;
        cam = FindObjectOfType<CameraMovement>();
        waiters = new List<WaiterMovement>[noOfPlayers];
        activeWaiter = new int[noOfPlayers];
        arrows = new ActiveWaiterArrow[noOfPlayers];
        for (int i = 0; i < waiters.Length; i++)
            waiters[i] = new List<WaiterMovement>();
        for (int i = 0; i < noOfPlayers; i++)
        {
            // Each call gives the waiter to the lowest-indexed player with fewest, so pass i
            // creates player i's first waiter: with 2 players, player 0 gets x 0 and player 1 gets
            // x spawnInterval.
            SpawnWaiter(true);
            arrows[i] = Instantiate(arrowObject, FindObjectOfType<Canvas>().transform).GetComponent<ActiveWaiterArrow>();
            arrows[i].GetComponent<UnityEngine.UI.Image>().color = playerColors[i];
            arrows[i].follow = waiters[i][0];
        }
        // The first framing uses the first and last players' active waiters, not the outermost by
        // position.
        cam.SetTargets(waiters[0][activeWaiter[0]].transform, waiters[noOfPlayers - 1][activeWaiter[noOfPlayers - 1]].transform);
        Instantiate(foodObjects[Random.Range(0, foodObjects.Length)], new Vector3(0, 7, -5), Quaternion.identity);

    }

    // Update is called once per frame
    void Update()
    {
        // Button 5 selects the next waiter and button 4 the previous one; joysticks 1 to 3 map to
        // players 0 to 2.
        if (Input.GetKeyDown(KeyCode.Joystick1Button5))
        {
            SwitchActiveWaiter(0, true);
        }
        if (Input.GetKeyDown(KeyCode.Joystick1Button4))
        {
            SwitchActiveWaiter(0, false);
        }
        if (Input.GetKeyDown(KeyCode.Joystick2Button5))
        {
            SwitchActiveWaiter(1, true);
        }
        if (Input.GetKeyDown(KeyCode.Joystick2Button4))
        {
            SwitchActiveWaiter(1, false);
        }
        if (Input.GetKeyDown(KeyCode.Joystick3Button5))
        {
            SwitchActiveWaiter(2, true);
        }
        if (Input.GetKeyDown(KeyCode.Joystick3Button4))
        {
            SwitchActiveWaiter(2, false);
        }
    }

    void SwitchActiveWaiter(int player, bool right)
    {
        if (player < noOfPlayers)
        {
            // Selection stops at either end of the list instead of wrapping, and only one waiter
            // per player stays enabled.
            if (right && activeWaiter[player] < waiters[player].Count - 1)
            {
                waiters[player][activeWaiter[player]].enabled = false;
                activeWaiter[player]++;
                waiters[player][activeWaiter[player]].enabled = true;
                arrows[player].follow = waiters[player][activeWaiter[player]];
            }
            else if (!right && activeWaiter[player] > 0)
            {
                waiters[player][activeWaiter[player]].enabled = false;
                activeWaiter[player]--;
                waiters[player][activeWaiter[player]].enabled = true;
                arrows[player].follow = waiters[player][activeWaiter[player]];
            }

            // Both targets start at player 0's active waiter, then widen to the smallest and
            // largest x among all active waiters.
            Transform leftMost = waiters[0][activeWaiter[0]].transform;
            Transform rightMost = waiters[0][activeWaiter[0]].transform;
            if (noOfPlayers > 1)
            {
                for (int i = 0; i < noOfPlayers; i++)
                {
                    if (waiters[i][activeWaiter[i]].transform.position.x < leftMost.position.x)
                        leftMost = waiters[i][activeWaiter[i]].transform;
                    else if (waiters[i][activeWaiter[i]].transform.position.x > rightMost.position.x)
                        rightMost = waiters[i][activeWaiter[i]].transform;
                }
            }
            cam.SetTargets(leftMost, rightMost);
        }
    }

    public void SpawnWaiter(bool startActive)
    {
        // Ties go to the lowest player index, and the new waiter spawns at x = total waiters *
        // spawnInterval, so the fourth waiter lands at 3 * spawnInterval.
        int totalWaiters = 0;
        int waiterPlayerIndex = 0;
        for (int i = 0; i < noOfPlayers; i++)
        {
            totalWaiters += waiters[i].Count;
            if (waiters[waiterPlayerIndex].Count > waiters[i].Count)
                waiterPlayerIndex = i;
        }
        WaiterMovement newWaiter = Instantiate(waiterObject, new Vector3(totalWaiters * spawnInterval, spawnHeight, 0), Quaternion.identity).GetComponent<WaiterMovement>();
        waiters[waiterPlayerIndex].Add(newWaiter);
        newWaiter.SetPlayerBelonging(waiterPlayerIndex);
        newWaiter.bowTie.sprite = bowTies[waiterPlayerIndex];
        // A disabled WaiterMovement skips Update, so it ignores input until SwitchActiveWaiter
        // enables it.
        newWaiter.enabled = startActive;
    }
}
