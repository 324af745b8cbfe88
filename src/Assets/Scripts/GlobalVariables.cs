/*
 * Survives scene loads, carrying the chosen player count that WaiterHandler reads, and loads
 * scenes by build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class GlobalVariables : MonoBehaviour
{
    public int noOfPlayers;

    public void SetNoOfPlayers(int no)
    {
        noOfPlayers = no;
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void SetScene(int scene)
    {
        SceneManager.LoadScene(scene);
    }

    void Update()
    {

    }
}
