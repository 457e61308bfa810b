/*
 * Toggles pause on Escape unless the player is dead or the level is won, showing the menu and
 * freezing time. gameIsPaused is static and shared with AudioManager, GameOverMenu and MainMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    GameController gc;

    public PlayerMovement pm;
    public static bool gameIsPaused;
    public GameObject pauseMenuUI;

    private void Start() {
        gc = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
    }

    private void Update() {
        if (Input.GetKeyDown(KeyCode.Escape) && !pm.isDead && !gc.win) {
            if (gameIsPaused) {
                ResumeGame();
            } else {
                PauseGame();
            }
        }
    }

    public void PauseGame() {
        pauseMenuUI.SetActive(true);
        // A time scale of 0 halts physics and scaled timers such as WaitForSeconds.
        Time.timeScale = 0f;
        gameIsPaused = true;
    }

    public void ResumeGame() {
        pauseMenuUI.SetActive(false);
        Time.timeScale = 1f;
        gameIsPaused = false;
    }

    public void RestartGame() {
        ResumeGame();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// Unlike RestartGame, this skips ResumeGame, so gameIsPaused stays true until MainMenu.Start
    /// clears it.
    /// </summary>
    public void LoadMainMenu() {
        Time.timeScale = 1f;
        SceneManager.LoadScene("MainMenu");
    }
}
