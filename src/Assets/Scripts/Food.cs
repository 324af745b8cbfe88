/*
 * Reloads scene index 1 when the food collides with anything tagged ground.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Food : MonoBehaviour
{

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.collider.tag == "ground")
        {
            SceneManager.LoadScene(1);
        }
    }
}
