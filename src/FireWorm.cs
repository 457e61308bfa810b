/*
 * Drives a patrolling enemy that switches to chasing the player inside chaseDistance, shoots the
 * fireball prefab when within attackDistance, and is destroyed along with its parent after a death
 * animation. Each frame, Update chooses chase or patrol from isChasing. It then separately keeps
 * the shared Monster's speed and attackCD in step with whether the player is in attack range.
 * TakeDamage is called from outside; it lowers Monster.health and refreshes the health bar, and on
 * a lethal hit it sets dead, which stops the chase branch. Start must run first, since it fills
 * health and finds the GameController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireWorm : MonoBehaviour 
{
	public Transform[] patrolPoints;
	public float moveSpeed;
	public int patrolDestination;
	private float speed;

	public Transform playerTransform;
	public bool isChasing;
	public float chaseDistance;
	public float attackDistance;

    public Animator animator;

    public Monster monster;
    private GameController gc;
    public GameObject fireball;
    public Transform fireballPos;
    public float attackCD;
    public float attackRate = 0.8f;

    public bool inRange;
    private float nextAttackTime;
    public GameObject fireWormMonster;
    public SpriteRenderer fireworm;
    /// <summary>
    /// Set only by a lethal TakeDamage and never cleared; once true, the chase branch skips all
    /// movement and attacks.
    /// </summary>
    bool dead = false;

    // Start is called before the first frame update
 

    void Start()
    {
        monster.health = monster.maxHealth;
        monster.healthBar.SetMaxHealth(monster.maxHealth);
        fireWormMonster.SetActive(true);
        monster.attackCD = 0f;
        gc = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
    }


    void Update()

	{

        if (isChasing)
        {
            if (!dead)
            {
                // Moving and attacking use the same distance test with opposite comparisons, so in
                // a given frame the worm either steps horizontally toward the player or, if in
                // range and off cooldown, shoots. Its y position never follows the player.
                if (transform.position.x > playerTransform.position.x && Vector2.Distance(transform.position, playerTransform.position) > attackDistance)

                {
                    transform.localScale = new Vector3(-2, 2, 1); //Direction Change
                    animator.SetBool("isAttack", false);

                    transform.position += Vector3.left * moveSpeed * Time.deltaTime;
                }
                else if (Vector2.Distance(transform.position, playerTransform.position) <= attackDistance && nextAttackTime < Time.time)
                {
                    animator.SetBool("isAttack", true);
                    StartCoroutine(attack1WaitAnime()); //Attack
                    AudioManager.instance.PlaySoundEffect("FirewormAttack");
                    Shoot();
                    nextAttackTime = Time.time + attackRate;
                }


                if (transform.position.x < playerTransform.position.x && Vector2.Distance(transform.position, playerTransform.position) > attackDistance)
                {
                    transform.localScale = new Vector3(2, 2, 1); //back Direction Change
                    animator.SetBool("isAttack", false);
                    transform.position += Vector3.right * moveSpeed * Time.deltaTime;
                }

                else if (Vector2.Distance(transform.position, playerTransform.position) <= attackDistance && nextAttackTime < Time.time)
                {
                    animator.SetBool("isAttack", true);
                    StartCoroutine(attack1WaitAnime()); //Attack
                    AudioManager.instance.PlaySoundEffect("FirewormAttack");
                    Shoot();
                    nextAttackTime = Time.time + attackRate;
                }


                // Leaving chaseDistance drops back to patrol in this same frame, so the worm does
                // not stand still for a frame.
                if (Vector2.Distance(transform.position, playerTransform.position) > chaseDistance)

                {
                    animator.SetTrigger("Idle");
                    isChasing = false;
                    Patrol();
                }
            }
        }
       
        else

        {
            // On the frame the player is spotted, the worm still patrols; chasing starts on the
            // next frame.
            if (Vector2.Distance(transform.position, playerTransform.position) <chaseDistance)

            {
                isChasing = true;
            }
            Patrol();
        }

        // Runs in every state, dead included. In range, monster.speed is zeroed and attackCD
        // counts down, reloading initialAttackCD once it reaches zero. Entering range with
        // attackCD 0 reloads it at once: 0 - 0.016 is at most zero, so it becomes initialAttackCD.
        // Out of range, speed is restored and attackCD is held at 0.
        if (Vector2.Distance(transform.position, playerTransform.position) <= attackDistance)

        {
            monster.speed = 0;
            monster.attackCD -= Time.deltaTime;

                if (monster.attackCD <= 0)
                {
                    monster.attackCD = monster.initialAttackCD;
                }
        }
        else
        {
            monster.speed = monster.initialSpeed;
            monster.attackCD = 0;
        }
    }

    /// <summary>
    /// Ping-pongs between patrolPoints[0] and patrolPoints[1], so the array needs at least two
    /// entries. Arriving within 0.2 units flips facing and switches the target.
    /// </summary>
    void Patrol()
    {
        if (patrolDestination == 0)
        {
            transform.position = Vector2.MoveTowards(transform.position, patrolPoints[0].position, moveSpeed * Time.deltaTime);
            if (Vector2.Distance(transform.position, patrolPoints[0].position) < 0.2f)

            {
                transform.localScale = new Vector3(-2, 2, 1); //Patrol Direction Change
                patrolDestination = 1;
            }

        }

        // A plain if, not else, lets the worm start toward point 1 in the same frame it reaches
        // point 0.
        if (patrolDestination == 1)

        {
            transform.position = Vector2.MoveTowards(transform.position, patrolPoints[1].position, moveSpeed * Time.deltaTime);
            if (Vector2.Distance(transform.position, patrolPoints[1].position) < 0.2f)

            {
                transform.localScale = new Vector3(2, 2, 1); //Patrol back Direction Change
                patrolDestination = 0;
            }
        }

    }


    void Shoot()
    {
        Instantiate(fireball, fireballPos.position, Quaternion.identity);
    }

    /// <summary>
    /// Only health strictly greater than damage survives, so health 10 hit for 10 takes the death
    /// branch.
    /// </summary>
    public void TakeDamage(float damage)
    {
        // A dead worm takes no more hits, so the death plays and waitDie starts once.
        if (dead) return;
        if (monster.health > damage)
        {
            
            monster.health -= damage;
            StartCoroutine(InstantHurtEffect());
            AudioManager.instance.PlaySoundEffect("FirewormHurt");
            animator.SetTrigger("Idle");
            animator.SetTrigger("Hurt");
            monster.healthBar.SetHealth(monster.health);
        }

        else
        {
            // Zeroing moveSpeed stops both the chase steps and Patrol, which still runs in the
            // non-chasing branch of Update.
            moveSpeed = 0f;
            animator.SetBool("isWalk", false);
            animator.SetBool("isAttack", false);
            animator.SetTrigger("Die");
            AudioManager.instance.PlaySoundEffect("FirewormDie");
            StartCoroutine(waitDie());
            dead = true;
        }
    }

    /// <summary>
    /// Tints the sprite red for 0.05 s, then sets it to white, not back to any earlier color.
    /// </summary>
    IEnumerator InstantHurtEffect()
    {
        fireworm.color = Color.red;
        yield return new WaitForSeconds(0.05f);
        fireworm.color = Color.white;
    }

    /// <summary>
    /// The health bar shows 0 at once; after 0.6 s the parent object is destroyed, so this script
    /// expects to sit on a child of the whole enemy.
    /// </summary>
    IEnumerator waitDie()
    {
        monster.healthBar.SetHealth(0);
        yield return new WaitForSeconds(0.6f);

        Destroy(transform.parent.gameObject);
    }

    IEnumerator attack1WaitAnime()
    {
        yield return new WaitForSeconds(0.4f);
    }
}
