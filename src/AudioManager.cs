/*
 * Keeps a single persistent audio player across scene loads: the first instance becomes the static
 * instance and later copies destroy themselves. Background music is chosen by the active scene's
 * name at start and on each scene load, and paused while PauseMenu reports a pause. Sound effects
 * are looked up by name and played as one-shots, so they can overlap.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    public Sound[] backgroundMusics, soundEffects;

    public AudioSource backgroundMusicSource, soundEffectSource;

    private void Awake() {
        if (instance == null) {
            instance = this;
        } else {
            // The return skips DontDestroyOnLoad for a duplicate that is being destroyed.
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    private void Start() {
        PlayBMForScene();
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private void Update() {
        if (PauseMenu.gameIsPaused) {
            backgroundMusicSource.Pause();
        } else if (!PauseMenu.gameIsPaused) {
            backgroundMusicSource.UnPause();
        }
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode) {
        PlayBMForScene();
    }

    private void PlayBMForScene() {
        // Scenes with other names leave the current music playing.
        if (SceneManager.GetActiveScene().name == "MainMenu") {
            PlayBackgroundMusic("MainMenu");
        } else if (SceneManager.GetActiveScene().name == "Level0" || SceneManager.GetActiveScene().name == "Level1") {
            PlayBackgroundMusic("FantasyForest");
        } else if (SceneManager.GetActiveScene().name == "Level2") {
            PlayBackgroundMusic("DarkForest");
        }
    }

    // public methods

    public void PlayBackgroundMusic(string name) {
        // Array.Find returns the first Sound whose name matches, or null, which only logs a
        // warning.
        Sound s = System.Array.Find(backgroundMusics, x => x.name == name);
        if (s == null) {
            Debug.LogWarning("Sound: " + name + " not found!");
            return;
        }
        backgroundMusicSource.clip = s.clip;
        backgroundMusicSource.Play();
    }

    public void PlaySoundEffect(string name) {
        Sound s = System.Array.Find(soundEffects, x => x.name == name);
        if (s == null) {
            Debug.LogWarning("Sound: " + name + " not found!");
            return;
        }
        soundEffectSource.PlayOneShot(s.clip);
    }

    public void StartBossTheme() {
        PlayBackgroundMusic("BossTheme");
    }

    public void EndBossTheme() {
        PlayBackgroundMusic("DarkForest");
    }
}
