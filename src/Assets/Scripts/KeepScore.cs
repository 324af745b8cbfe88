/*
 * Hides the score text at startup; DisplayScore later measures the straight-line distance from the
 * start point to the food and shows that number.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeepScore : MonoBehaviour
{
    public Text score;
    public Transform food, startPoint;
    public float distance;
    // Use this for initialization
    void Awake()
    {
        score = gameObject.GetComponentInChildren<Text>();
        score.gameObject.SetActive(false);
    }

    public void DisplayScore()
    {
        food = FindObjectOfType<Food>().GetComponent<Transform>();
        distance = (food.position - startPoint.position).magnitude;
        score.text = distance.ToString();
        score.gameObject.SetActive(true);
    }
}
