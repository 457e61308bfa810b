/*
 * Plays the hover and click sound effects through AudioManager, for UI button events.
 */
using UnityEngine;

public class ButtonSoundEffect : MonoBehaviour
{
    public void PlayHoverSound() {
        AudioManager.instance.PlaySoundEffect("HoverButton");
    }

    public void PlayClickSound() {
        AudioManager.instance.PlaySoundEffect("ClickButton");
    }
}
