using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Volume sliders drive mixer parameters and are saved in PlayerPrefs under BM and SE.
/// </summary>
public class SettingsMenu : MonoBehaviour
{
    public AudioMixer audioMixer;

    public Slider bmSlider;
    public Slider seSlider;

    void Start() {
        if (PlayerPrefs.HasKey("BM") || PlayerPrefs.HasKey("BM")) {
            LoadVolume();
        }

        // If not run, the sound will be default (0 dB) at the start of the game,
        // even if the value is low as indicated by the slider. Hence, it needs
        // to be manually adjusted on load.
        SetBackgroundMusicVolume(bmSlider.value);
        SetSoundEffectVolume(seSlider.value);
    }

    // Set the volume of the background music
    public void SetBackgroundMusicVolume(float volume) {

        // Instead of normalising to 0 to 1, the value needs to be between
        // -80 to 20 dB for the decibel effect to take place. This is because
        // the decibel value of 0.001 equates to -60 dB and decibel 20 equates
        // to 10. Hence, with these two critical values, we can use the log
        // function to generate out equation.

        audioMixer.SetFloat("BackgroundMusic", Mathf.Log10(volume) * 20);
        PlayerPrefs.SetFloat("BM", volume);
    }

    // Set the volume of the sound effects
    public void SetSoundEffectVolume(float volume) {

        // Instead of normalising to 0 to 1, the value needs to be between
        // -80 to 20 dB for the decibel effect to take place. This is because
        // the decibel value of 0.001 equates to -60 dB and decibel 20 equates
        // to 10. Hence, with these two critical values, we can use the log
        // function to generate out equation.

        audioMixer.SetFloat("SoundEffect", Mathf.Log10(volume) * 20);
        PlayerPrefs.SetFloat("SE", volume);
    }

    // Load saved volume
    void LoadVolume() {
        // GetFloat returns 0 when the key is absent.
        bmSlider.value = PlayerPrefs.GetFloat("BM");
        seSlider.value = PlayerPrefs.GetFloat("SE");
    }

    // Enables full screen
    public void SetFullscreen(bool isFullScreen) {
        Screen.fullScreen = isFullScreen;
    }
}
