/*
 * Sets the grandparent animator's FoodOnPlate flag while food is inside this trigger; the first
 * food contact also spawns one extra, inactive waiter.
 */
using UnityEngine;

public class PlateColScript : MonoBehaviour
{
    Animator anim;
    WaiterHandler wHandler;
    bool touched = false;
    // Use this for initialization
    void Start()
    {
        anim = transform.parent.parent.GetComponent<Animator>();
        wHandler = FindObjectOfType<WaiterHandler>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "food")
        {
            anim.SetBool("FoodOnPlate", true);
            // Limits each plate to one new waiter, even if food bounces off and lands again.
            if (!touched)
            {
                touched = true;
                wHandler.SpawnWaiter(false);
            }
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "food")
            anim.SetBool("FoodOnPlate", false);
    }
}
