/*
 * When the player touches the key, spawns a one-second pickup effect, reports the key to the
 * GameController, plays a sound and destroys the key object.
 */
using UnityEngine;

public class AncientKey : MonoBehaviour
{
    GameController gc;
    
    bool keysCollected = false;
    public ParticleSystem ancientKeyEffect;

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.CompareTag("Player") && !keysCollected) {
            if (ancientKeyEffect != null) {
                ancientKeyEffect.gameObject.SetActive(true);
                Destroy(Instantiate(ancientKeyEffect.gameObject, transform.position, Quaternion.identity), 1);
            }
            gc = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
            gc.CollectAncientKey();
            // The flag stops a second count if the trigger fires again before Destroy takes effect
            // at the end of the frame.
            keysCollected = true;
            AudioManager.instance.PlaySoundEffect("PickUpAncientKeys");
            Destroy(this.gameObject);
        }
    }
}
