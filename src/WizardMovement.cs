/*
 * Runs a patrol-and-chase enemy that walks between two patrol points, chases the player inside
 * chaseDistance, and casts the magic prefab within attackDistance. Each frame, Update chooses
 * chase or patrol from isChasing, then separately keeps the shared Monster's speed and attackCD in
 * line with the attack range. TakeDamage lowers Monster.health and updates its health bar. A
 * lethal hit sets dead, halts movement and destroys the parent object after the death animation.
 * Facing uses an x scale of 1 when moving left and -1 when moving right.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WizardMovement : MonoBehaviour    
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
    public GameObject magic;
    public Transform magicPos;
    public float attackCD;
    public float attackRate = 0.8f;

    public bool inRange;
    private float nextAttackTime;
    public GameObject wizardMonster;
    /// <summary>
    /// Set only on a lethal hit and never cleared; it stops the chase branch but not the patrol
    /// branch, where a zeroed moveSpeed keeps the wizard still.
    /// </summary>
    bool dead = false;

    // Start is called before the first frame update


    

    void Start()
    {
        monster.health = monster.maxHealth;
        monster.healthBar.SetMaxHealth(monster.maxHealth);
        wizardMonster.SetActive(true);
        monster.attackCD = 0f;
        gc = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
    }


    void Update()
	{

        if (isChasing)
        {
            if (!dead)
            {
                // Chase steps are horizontal only, so the wizard's y position does not follow the
                // player.
                if (transform.position.x > playerTransform.position.x && Vector2.Distance(transform.position, playerTransform.position) > attackDistance)

                {
                    transform.localScale = new Vector3(1, 1, 1); //Direction Change
                    animator.SetTrigger("isIdle");
                    animator.SetTrigger("Idle");
                    transform.position += Vector3.left * moveSpeed * Time.deltaTime;
                }
                else if (Vector2.Distance(transform.position, playerTransform.position) <= attackDistance && nextAttackTime < Time.time)
                {
                    animator.SetTrigger("Attack");
                    StartCoroutine(attack1WaitAnime()); //Attack
                    AudioManager.instance.PlaySoundEffect("WizardShootSpell");
                    Shoot();
                    nextAttackTime = Time.time + attackRate;
                }


                if (transform.position.x < playerTransform.position.x && Vector2.Distance(transform.position, playerTransform.position) > attackDistance)
                {
                    transform.localScale = new Vector3(-1, 1, 1); //back Direction Change
                    animator.SetTrigger("isIdle");
                    animator.SetTrigger("Idle");
                    transform.position += Vector3.right * moveSpeed * Time.deltaTime;
                }

                else if (Vector2.Distance(transform.position, playerTransform.position) <= attackDistance && nextAttackTime < Time.time)
                {
                    animator.SetTrigger("Attack");
                    StartCoroutine(attack1WaitAnime()); //Attack
                    AudioManager.instance.PlaySoundEffect("WizardShootSpell");
                    Shoot();
                    nextAttackTime = Time.time + attackRate;
                }


                // Past chaseDistance, the wizard returns to patrol in this same frame.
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
            // On the frame the player comes into range, the wizard still patrols; chasing starts
            // on the next frame.
            if (Vector2.Distance(transform.position, playerTransform.position) <chaseDistance)

            {
                isChasing = true;
            }
            Patrol();
        }

        // Runs in every state, dead included. In range, attackCD counts down and reloads from
        // initialAttackCD once it reaches zero, so entering range reloads it at once. Out of
        // range, speed is restored and attackCD is kept at 0.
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
    /// Only indices 0 and 1 of patrolPoints are used, so it needs at least two entries; 0.2 units
    /// counts as arrival.
    /// </summary>
    void Patrol()
    {
        // Idle is triggered on every patrol call, which means every frame while the wizard is not
        // chasing.
        animator.SetTrigger("Idle");
        if (patrolDestination == 0)
        {
            transform.position = Vector2.MoveTowards(transform.position, patrolPoints[0].position, moveSpeed * Time.deltaTime);
            if (Vector2.Distance(transform.position, patrolPoints[0].position) < 0.2f)

            {
                transform.localScale = new Vector3(1, 1, 1); //Patrol Direction Change
                patrolDestination = 1;
            }

        }

        // A plain if lets the wizard head for point 1 in the same frame it reaches point 0.
        if (patrolDestination == 1)

        {
            transform.position = Vector2.MoveTowards(transform.position, patrolPoints[1].position, moveSpeed * Time.deltaTime);
            if (Vector2.Distance(transform.position, patrolPoints[1].position) < 0.2f)

            {
                transform.localScale = new Vector3(-1, 1, 1); //Patrol back Direction Change
                patrolDestination = 0;
            }
        }

    }


    void Shoot()
    {
        Instantiate(magic, magicPos.position, Quaternion.identity);
    }

    public void TakeDamage(float damage)
    {
        // A dead wizard takes no more hits, so the death plays and waitDie starts once.
        if (dead) return;
        // Health equal to damage takes the death branch; unlike the worm, a hit here gives no
        // color flash.
        if (monster.health > damage)
        {
            monster.health -= damage;
            AudioManager.instance.PlaySoundEffect("WizardHurt");
            animator.SetTrigger("Hurt");
            animator.SetTrigger("isIdle");
            monster.healthBar.SetHealth(monster.health);
        }

        else
        {
            moveSpeed = 0f;
            animator.SetBool("isAttack", false);
            animator.SetTrigger("Death");
            AudioManager.instance.PlaySoundEffect("WizardDie");
            StartCoroutine(waitDie());
            dead = true;
        }
    }

    /// <summary>
    /// The health bar shows 0 at once; after 0.8 s the parent object is destroyed, so this script
    /// expects to sit on a child of the whole enemy.
    /// </summary>
    IEnumerator waitDie()
    {
        monster.healthBar.SetHealth(0);
        yield return new WaitForSeconds(0.8f);

        Destroy(transform.parent.gameObject);
    }

    IEnumerator attack1WaitAnime()
    {
        yield return new WaitForSeconds(0.9f);
    }
}
