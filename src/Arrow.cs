/*
 * Moves a pooled arrow along its local right axis each physics step and deactivates it when it
 * leaves the camera view or hits ground or a monster. On a monster hit it looks up each known
 * monster script on the collider and passes the GameController's current playerDamage to whichever
 * are present.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
    GameController gc;

    public Rigidbody2D rb;
    public float speed = 24;
    public Transform hitEffectPoint;
    public GameObject hitEffect;

    Camera playerCamera;
    private void Awake() {
        playerCamera = Camera.main;
    }

    private void FixedUpdate() {
        // Velocity is reset every step, so the arrow flies straight at constant speed with no
        // drop; with speed 24 it covers 24 units per second.
        rb.velocity = transform.right * speed;
        DestroyExitScreen();
    }

    private void OnTriggerEnter2D(Collider2D hitInfo) {
        if (hitInfo.gameObject.CompareTag("Ground") || hitInfo.gameObject.CompareTag("Monster")) {
            if (hitEffect != null) {
                hitEffect.SetActive(true);
                Destroy(Instantiate(hitEffect, hitEffectPoint.transform.position, hitEffectPoint.transform.rotation), 0.5f);
            }
            AudioManager.instance.PlaySoundEffect("ArrowHit");
            // Deactivating rather than destroying lets ObjectPool hand this arrow out again.
            gameObject.SetActive(false);
        }

        if (hitInfo.gameObject.CompareTag("Monster")) {
            gc = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();

            Eye eMonsterScript = hitInfo.GetComponent<Eye>();
            CrowController cMonsterScript = hitInfo.GetComponent<CrowController>();
            DeathController dMonsterScript = hitInfo.GetComponent<DeathController>();
            FireWorm fMonsterScript = hitInfo.GetComponent<FireWorm>();
            WizardMovement wMonsterScript = hitInfo.GetComponent<WizardMovement>();                 

            if (eMonsterScript != null) {
                eMonsterScript.TakeDamage(gc.playerDamage);
            }
            if (cMonsterScript != null) {
                cMonsterScript.TakeDamage(gc.playerDamage);
            }   
            if (dMonsterScript != null) {
                dMonsterScript.TakeDamage(gc.playerDamage);
            }  
            if (fMonsterScript != null) {
                fMonsterScript.TakeDamage(gc.playerDamage);
            }    
            if (wMonsterScript != null) {
                wMonsterScript.TakeDamage(gc.playerDamage);
            }               
        }
    }

    private void DestroyExitScreen() {
        // The position is converted to screen pixels; anything left of 0, right of pixelWidth,
        // below 0 or above pixelHeight counts as off screen.
        Vector2 screenPos = playerCamera.WorldToScreenPoint(transform.position);

        if (screenPos.x < 0 || screenPos.x > playerCamera.pixelWidth || screenPos.y < 0 || screenPos.y > playerCamera.pixelHeight) {
            gameObject.SetActive(false);
        }
    }
}
