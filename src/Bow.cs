/*
 * Handles the attack input: when the cooldown has passed and the player is grounded, not rolling
 * and alive, it triggers the attack animation and a coroutine that waits out the draw, then places
 * a pooled arrow at firePoint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bow : MonoBehaviour
{
    public PlayerController controller;
    public PlayerMovement pm;

    public Transform firePoint;

    public GameObject arrow;

    public Animator animator;

    public float initialFireRate;
    public float fireRate;
    public float doubleFireRate;

    float nextFire;

    private void Start() {
        initialFireRate = fireRate;
        // With fireRate 2, initialFireRate and doubleFireRate become 2 and 4.
        doubleFireRate = fireRate * 2;
    }

    void Update()
    {
        if (Time.time > nextFire && Input.GetButtonDown("Attack")) {
            if (controller.isGrounded && !controller.isRolling && !pm.isDead) { 
                StartCoroutine(WaitAttack());
                animator.SetTrigger("Attack");

                // The cooldown equals the draw delay in WaitAttack, 1/fireRate seconds.
                nextFire = Time.time + 1f / fireRate; 
            }
        }
    }

    void Shoot() {

        GameObject bullet = ObjectPool.arrow.GetArrowObjects();
        // When every pooled arrow is active, no arrow is fired.
        if (bullet != null) {
            bullet.transform.position = firePoint.position;
            bullet.transform.rotation = firePoint.rotation;
            bullet.SetActive(true);
        }
    }

    IEnumerator WaitAttack() {
        AudioManager.instance.PlaySoundEffect("BowDraw");
        pm.isAttacking = true;
        yield return new WaitForSeconds(1f / fireRate);
        Shoot();
        AudioManager.instance.PlaySoundEffect("ShootArrow");
        pm.isAttacking = false;
    }
}
