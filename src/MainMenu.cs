/*
 * Loads levels by scene name and shows an achievement star when the best key counts stored for the
 * three levels add up to 15, five per level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public GameObject achievementStar;
    private int maxKeys = 15;
    /// <summary>
    /// Static, so the best counts written by GameController.Victory last across scene loads, though
    /// not across restarts of the game.
    /// </summary>
    public static int[] maxKeysCollectedArray = new int[3];
    private int totalKeysCollected;

    private void Start() {
        PauseMenu.gameIsPaused = false;
        achievementStar.SetActive(false);

        totalKeysCollected = 0;

        for (int i = 0; i < 3; i++)
        {
            totalKeysCollected += maxKeysCollectedArray[i];
        }

        Debug.Log(totalKeysCollected);
        if (totalKeysCollected == maxKeys) {
            achievementStar.SetActive(true);
        }
        
    }

    public void LoadLevel0()
    {
        SceneManager.LoadScene("Level0");
    }

    public void LoadLevel1()
    {
        SceneManager.LoadScene("Level1");
    }

    public void LoadLevel2()
    {
        SceneManager.LoadScene("Level2");
    }

    public void QuitGame() {
        Debug.Log("Quit");
        Application.Quit();
    }

}
