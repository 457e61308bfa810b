/*
 * On player contact, spawns a one-second heal effect, asks GameController to heal by healValue,
 * plays a sound and destroys the heart.
 */
using UnityEngine;

public class HealingHeart : MonoBehaviour
{
    GameController gc;

    public float healValue;

    public ParticleSystem healingHeartEffect;
    
    private void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.CompareTag("Player")) {
            if (healingHeartEffect != null) {
                healingHeartEffect.gameObject.SetActive(true);
                Destroy(Instantiate(healingHeartEffect.gameObject, transform.position, Quaternion.identity), 1);
            }
            gc = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
            // HealPlayer ignores the heal when the player is dead, but the heart is still
            // consumed.
            gc.HealPlayer(healValue);
            AudioManager.instance.PlaySoundEffect("PickUpHealingHearts");
            Destroy(this.gameObject);
        }
    }

}
