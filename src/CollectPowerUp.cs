/*
 * On player contact, spawns a one-second pickup effect, passes this object's own tag to
 * GameController, plays a sound and destroys the pickup.
 */
using UnityEngine;

public class CollectPowerUp : MonoBehaviour
{
    GameController gc;
    
    public ParticleSystem powerUpPickupEffect;
    
    private void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.CompareTag("Player")) {
            if (powerUpPickupEffect != null) {
                powerUpPickupEffect.gameObject.SetActive(true);
                Destroy(Instantiate(powerUpPickupEffect.gameObject, transform.position, Quaternion.identity), 1);
            }
            gc = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
            // The tag selects the power-up, so it must match a name GameController checks.
            gc.CollectPowerUp(this.tag);
            AudioManager.instance.PlaySoundEffect("PickUpPowerUps");
            Destroy(this.gameObject);
        }
    }
}
