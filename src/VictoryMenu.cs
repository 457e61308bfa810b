/*
 * Runs the end-of-level menu. WinLevel plays the victory sound, freezes time, sets the shared
 * pause flag and awards stars from the key count. Every other action unfreezes time through
 * ResumeLevel before it loads a scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class VictoryMenu : MonoBehaviour
{
    public GameObject victoryMenu;
    public GameObject star2;
    public GameObject star3;

    private AudioManager audioManager;

    // Start is called before the first frame update
    void Start()
    {
        // This instance is kept so ResumeLevel can stop the sound-effect source; WinLevel uses the
        // static AudioManager.instance instead.
        audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();

        victoryMenu.SetActive(false);
        star2.SetActive(false);
        star3.SetActive(false);
    }

    public void WinLevel() {
         AudioManager.instance.PlaySoundEffect("VictoryTheme");

        victoryMenu.SetActive(true);
        Time.timeScale = 0f;
        PauseMenu.gameIsPaused = true;

        // star2 shows at exactly four keys, and both stars show at the full key total; any other
        // count leaves only the base menu.
        if (GameController.keysCollected == 4) {
            star2.SetActive(true);
        }
        else if (GameController.keysCollected == GameController.totalNumOfAncientKeys) {
            star2.SetActive(true);
            star3.SetActive(true);
        }
    }

    public void ResumeLevel() {
        // For when the victory sound effect is played during the pause menu
        audioManager.soundEffectSource.Stop();

        victoryMenu.SetActive(false);
        Time.timeScale = 1f;
        PauseMenu.gameIsPaused = false;
    }

    public void LoadNextLevel() {
        // Check to see if any other levels available
        if (SceneManager.GetActiveScene().buildIndex + 1 < SceneManager.sceneCountInBuildSettings) {
            ResumeLevel();
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }

    public void RetryLevel() {
        ResumeLevel();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void LoadMainMenu() {
        ResumeLevel();
        SceneManager.LoadScene("MainMenu");
    }
}
