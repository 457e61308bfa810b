/*
 * Drives a patrolling melee enemy from two child triggers. When CrowDetectPlayer.chasing is false,
 * Update walks the crow back and forth along a fixed stretch. When it is true, the crow faces and
 * walks toward the player and strikes through GameController.AttackPlayer while
 * CrowAttack.inAttackRange holds and the cooldown has passed. TakeDamage either stuns the crow
 * briefly or marks it dead and starts waitDie. The dead and damaged flags freeze all movement and
 * attacks while they are set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CrowController : MonoBehaviour
{
    public Monster monster;
    private GameController gc;

    private CrowDetectPlayer cdp;
    private CrowAttack ca;
    public Animator animator;
    
    private GameObject player;

    private Vector2 localScale;
    private Vector2 targetPosition;
    private Vector2 currentPosition;
    
    public float moveDistance;

    public bool touched;
    public bool dead;
    public bool damaged;

    private float moveToRight;
    private float moveToLeft;

    private float lastAttack;
    private float waitAttackAnim;
    private float damagedCountDown;
    private bool isMoveRight = true;
   

    // Start is called before the first frame update
    void Start()
    {
        gc = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();

        cdp = GetComponentInChildren<CrowDetectPlayer>();
        ca = GetComponentInChildren<CrowAttack>();

        player = GameObject.FindGameObjectWithTag("Player");

        localScale = transform.localScale;
        // Patrol bounds are fixed at spawn: with a start x of 5 and a moveDistance of 3, the crow
        // turns back past x 8 and below x 5.
        moveToRight = transform.position.x + moveDistance;
        moveToLeft = transform.position.x;

        monster.health = monster.maxHealth;
        monster.healthBar.SetMaxHealth(monster.maxHealth);
        // Whatever attackCD the monster held is replaced here by 2.5 seconds.
        monster.attackCD = 2.5f;
    }

    // Update is called once per frame
    void Update()
    {
        // lastAttack keeps counting while the crow is stunned or dead, so a crow that recovers
        // after the cooldown has passed can swing on its first chasing frame.
        lastAttack += Time.deltaTime;

        targetPosition = player.transform.position;
        currentPosition = transform.position;

        // if check dead return
        if (dead)
        {

        }
        // if check damaged return
        else if (damaged)
        {
            // The stun ends after just over 0.3 seconds of summed frame time; TakeDamage resets
            // the counter on every hit, so repeated hits extend it.
            damagedCountDown += Time.deltaTime;
            if (damagedCountDown > 0.3)
            {
                damaged = false;
            }     
        } else {
        if (!cdp.chasing)
        {
            animator.SetBool("Chase", false);
            animator.SetBool("Idle", true);


            // The comparisons are strict, so the crow must overshoot a bound slightly before it
            // reverses; between the bounds it keeps its last direction.
            if (currentPosition.x > moveToRight)
            {
                isMoveRight = false;
            }

            if (currentPosition.x < moveToLeft)
            {
                isMoveRight = true;
            }


            if (isMoveRight == true)
            {
                isMoveRight = true;
                // localScale.x is also the facing sign, 1 for right and -1 for left, and it signs
                // the patrol step below: speed 2 at 0.02 seconds per frame moves 0.04 units.
                localScale.x = 1f;
                transform.localScale = localScale;
            }
            else
            {
                isMoveRight = false;
                localScale.x = -1f;
                transform.localScale = localScale;
            }
            transform.Translate(new Vector2(localScale.x * monster.speed * Time.deltaTime, 0));
        } else if (cdp.chasing) {
                if (damaged || dead)
                {
                    // pass
                }
                else
                {
                    if (currentPosition.x >= targetPosition.x)
                    {
                        localScale.x = -1f;
                    }
                    else
                    {
                        localScale.x = 1f;
                    }

                    transform.localScale = localScale;

                    if (ca.inAttackRange)
                    {
                        // Damage is applied at once, on the same frame the Attack trigger fires,
                        // and both timers restart here.
                        if (lastAttack >= monster.attackCD)
                        {

                            AudioManager.instance.PlaySoundEffect("CrowSwingSword");
                            animator.SetBool("Idle", false);
                            animator.SetBool("Chase", false);
                            animator.SetTrigger("Attack");
                            lastAttack = 0f;
                            waitAttackAnim = Time.time;
                            gc.AttackPlayer(monster.damage);
                        }
                        else
                        {
                            // Between swings, Idle is set again only after 0.3 seconds of game
                            // time have passed since the last swing.
                            if (Time.time - waitAttackAnim >= 0.3)
                            {
                                animator.SetBool("Idle", true);
                            }
                        }
                    }

                    // touched comes from the collision callbacks below; while the crow's body
                    // touches the player, it stops pushing toward them and idles instead.
                    if (!touched)
                    {
                        animator.SetBool("Chase", true);
                        animator.SetBool("Idle", false);
                        transform.position = Vector2.MoveTowards(currentPosition, targetPosition, monster.speed * Time.deltaTime);
                    }
                    else
                    {
                        animator.SetBool("Chase", false);
                        animator.SetBool("Idle", true);
                    }

                }
            }

        }


    }

    public void OnCollisionEnter2D(Collision2D other) {
        if (other.gameObject.CompareTag("Player"))
        {
            touched = true;
        }
    }

    public void OnCollisionExit2D(Collision2D other) {
        if (other.gameObject.CompareTag("Player"))
        {   
            touched = false;
        }
    }

    public void TakeDamage(float damage)
    {
        // A dead crow takes no more hits, so the death plays and waitDie starts once.
        if (dead) return;
        // Damage strictly below health only stuns; damage equal to or above the remaining health
        // kills, so a crow with 10 health hit for 10 dies.
        if (monster.health > damage)
        {
            damagedCountDown = 0;
            damaged = true;
            animator.SetBool("Idle", false);
            animator.SetBool("Chase", false);
            animator.SetTrigger("Damaged");
            AudioManager.instance.PlaySoundEffect("CrowHurt");
            monster.health = monster.health - damage;
            monster.healthBar.SetHealth(monster.health);
        } else {
            
            animator.SetBool("Idle", false);
            animator.SetBool("Chase", false);
            if (!dead)
            {
                animator.SetTrigger("Death");
                AudioManager.instance.PlaySoundEffect("CrowDie");
            }
            dead = true;
            
            StartCoroutine(waitDie());
        }
    }

    private IEnumerator waitDie()
    {
        // The bar is emptied first. After 0.4 seconds the parent object is destroyed, which takes
        // this object and its child triggers with it.
        monster.healthBar.SetHealth(0);
        yield return new WaitForSeconds(0.4f);
        Destroy(transform.parent.gameObject);
    }
}
