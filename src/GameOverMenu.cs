/*
 * Shows the game-over panel, freezing time and setting the pause flag so that AudioManager pauses
 * the music. Retry and main-menu undo this before loading a scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverMenu : MonoBehaviour
{
    public GameObject gameOverMenu;
    AudioManager audioManager;

    private void Start() {
        audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
        gameOverMenu.SetActive(false);
    }

    public void LoseLevel() {
        AudioManager.instance.PlaySoundEffect("LoseTheme");
        gameOverMenu.SetActive(true);
        Time.timeScale = 0f;
        PauseMenu.gameIsPaused = true;
    }

    public void ResumeLevel() {
        // Stopping the effect source cuts the lose theme short.
        audioManager.soundEffectSource.Stop();
        gameOverMenu.SetActive(false);
        Time.timeScale = 1f;
        PauseMenu.gameIsPaused = false;
    }

    public void RetryLevel() {
        // Time scale is reset before loading, or the next scene would start frozen.
        ResumeLevel();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void LoadMainMenu() {
        ResumeLevel();
        SceneManager.LoadScene("MainMenu");
    }
}
