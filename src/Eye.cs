/*
 * Drives a flying eye monster whose stats live in a Monster component. While chase is set by
 * EyeChaseControl, it moves toward the player; within 1.2 units it stops and attacks on a cooldown
 * through GameController. Otherwise it flies back to its start point. Arrows call TakeDamage,
 * which flashes the sprite red, lowers health and deactivates the monster at zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Eye : MonoBehaviour
{
    public Monster monster;
    GameController gc;

    public GameObject eyeMonster;
    private bool facingRight = true;
    GameObject player;
    public bool chase;
    public Transform startingPoint;
    public ParticleSystem deathEffect;
    public SpriteRenderer monsterSprite;

    private void Start() {
        monster.health = monster.maxHealth;
        monster.healthBar.SetMaxHealth(monster.maxHealth);
        eyeMonster.SetActive(true);
        // A zero cooldown lets the first attack land on the first frame in range.
        monster.attackCD = 0;
        player = GameObject.FindGameObjectWithTag("Player");
        gc = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
    }

    public void TakeDamage(float damage) {
        StartCoroutine(InstantHurtEffect());
        AudioManager.instance.PlaySoundEffect("EyeHurt");
        monster.health -= damage;
        monster.healthBar.SetHealth(monster.health);
        // Health can go below zero; any value at or below zero triggers Die.
        if (monster.health <= 0f)
        {
            Die();
        }
    }

    private void Die()
    {
        if (deathEffect != null) {
            deathEffect.gameObject.SetActive(true);
            Destroy(Instantiate(deathEffect.gameObject, transform.position, Quaternion.identity), 1);
        }
        AudioManager.instance.PlaySoundEffect("EyeDie");
        eyeMonster.SetActive(false);
    }

    IEnumerator InstantHurtEffect()
    {
        monsterSprite.color = Color.red;
        yield return new WaitForSeconds(0.1f);
        monsterSprite.color = Color.white;
    }

    void Update()
    {
        if (player == null) {
            return;
        }
        if (chase) {
            ChasePlayer();
        } else {
            ReturnToStartPoint();
        }
        
        // After these checks facingRight is true exactly when the player is to the left, and each
        // change negates the x scale.
        if (transform.position.x > player.transform.position.x && !facingRight) {
            Flip();
        } else if (transform.position.x < player.transform.position.x && facingRight) {
            Flip();
        }
    }
    void ChasePlayer() {
        transform.position = Vector2.MoveTowards(transform.position, player.transform.position, (monster.speed) * Time.deltaTime);

        if (Vector2.Distance(transform.position, player.transform.position) <= 1.2f) {
            monster.speed = 0;
            // Within range the cooldown counts down by frame time; with initialAttackCD 1 and
            // damage 2, the player loses 2 health about once a second.
            monster.attackCD -= Time.deltaTime;

            if (monster.attackCD <= 0) {
                gc.AttackPlayer(monster.damage);
                monster.attackCD = monster.initialAttackCD;
            }

        } else {
            monster.speed = monster.initialSpeed;
            // Leaving range resets the cooldown to zero, so the next approach attacks at once.
            monster.attackCD = 0;
        }
    }

    void ReturnToStartPoint() {
        // Speed is zero here if the player left the trigger while in attack range, so it is
        // restored first.
        monster.speed = monster.initialSpeed;
        transform.position = Vector2.MoveTowards(transform.position, startingPoint.position, (monster.speed) * Time.deltaTime);
        
    }

    private void Flip() {
        facingRight = !facingRight;
        Vector3 currentScale = gameObject.transform.localScale;
        currentScale.x *= -1;
        transform.localScale = currentScale;
    }

}
