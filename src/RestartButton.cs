/*
 * Restarts play by loading the scene named Global when called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartButton : MonoBehaviour
{

    public void RestartGame()
    {
        SceneManager.LoadScene("Global");
    }
}
