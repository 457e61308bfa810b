/*
 * Drives a boss with two attacks. While DeathDetectPlayer.chasing holds, the boss walks toward the
 * player and builds up a summon timer. Inside DeathAttack's range it halts, and when off cooldown
 * it plays Attack1, whose damage attack1WaitAnime deals 0.4 seconds later. Outside that range,
 * once the timer is ripe, it summons a storm at the player's position: waitStorm strikes after 0.5
 * seconds and destroyStorm removes the storm after 1 second. On death, waitDie clears any storm
 * and opens the way onward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeathController : MonoBehaviour
{
    public Monster monster;
    private GameController gc;
    private DeathDetectPlayer ddp;
    private DeathAttack da;
    private DeathStormDetect dst;
    public Animator animator;
    
    public GameObject player;
    public GameObject death2effect;
    public GameObject portal;
    public GameObject stoneWall;
    public GameObject broken;
    public Vector2 targetPosition;
    public Vector2 attack2Position;
    private Vector2 currentPosition;
    private Vector2 localScale;

    public float strikeDamage;
    private float damagedCountDown;
    private float lastAttack;
    private float waitAttackAnim;
    private bool damaged;
    private bool dead;
    private bool canSummon;
    /// <summary>
    /// cd is the number of seconds of chasing needed between storms; now only grows while the
    /// player is detected and is reset at each summon.
    /// </summary>
    private float cd = 2.5f;
    private float now;
    
    void Start()
    {
        gc = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        da = GetComponentInChildren<DeathAttack>();
        ddp = GetComponentInChildren<DeathDetectPlayer>();
        player = GameObject.FindGameObjectWithTag("Player");
        localScale = transform.localScale;
        monster.health = monster.maxHealth;
        monster.healthBar.SetMaxHealth(monster.maxHealth);
        // Whatever attack cooldown the monster held is replaced here by 1.5 seconds.
        monster.attackCD = 1.5f;
        canSummon = true;
        portal.SetActive(false);
       
    }

    // Update is called once per frame
    void Update()
    {
        lastAttack += Time.deltaTime;
        targetPosition = player.transform.position;
        currentPosition = transform.position;
        if (ddp.chasing)
        {
            now += Time.deltaTime;
            Debug.Log(now);
        }
         

        // While the boss is stunned or dead it neither moves nor attacks, but lastAttack and now
        // keep counting above, so both may already be ripe when it recovers.
        if (dead || damaged)
        {
            if (damaged)
            {
                damagedCountDown += Time.deltaTime;

                // Recovery also restores the speed that standing in Attack1 range had set to zero.
                if (damagedCountDown > 0.2)
                {
                    monster.speed = monster.initialSpeed;
                    damaged = false;
                }
            }
        }
        else
        {
            if (!ddp.chasing)
                {
                    animator.SetBool("Chase", false);
                    animator.SetBool("Idle", true);
                }
            else if (ddp.chasing)
            {
                animator.SetBool("Idle", false);
                animator.SetBool("Chase", true);
                // Movement happens before the range check, so on the frame the player enters range
                // the boss still takes one full-speed step.
                transform.position = Vector2.MoveTowards(currentPosition, targetPosition, monster.speed * Time.deltaTime);
                // Here scale x is 1 when the player is at or to the left of the boss and -1 when
                // they are to the right.
                if (currentPosition.x >= targetPosition.x)
                {
                    localScale.x = 1f;
                }
                else
                {
                    localScale.x = -1f;
                }
                transform.localScale = localScale;
                if (da.inAttackRange) {
                        animator.SetBool("Idle", true);
                        animator.SetBool("Chase", false);
                        // Zero speed keeps the boss planted while the player stays in range;
                        // leaving range or ending a stun restores initialSpeed.
                        monster.speed = 0;
                        if (lastAttack >= monster.attackCD)
                        {
                            animator.SetBool("Idle", false);
                            animator.SetBool("Chase", false);
                            
                            waitAttackAnim = Time.time;
                            lastAttack = 0f;
                            animator.SetTrigger("Attack1");
                            // No damage is dealt here; attack1WaitAnime deals it 0.4 seconds
                            // later, whether or not the player is still in range.
                            StartCoroutine(attack1WaitAnime());
                        }
                        else
                        {
                            if (Time.time - waitAttackAnim >= 0.1)
                            {
                                animator.SetBool("Idle", true);
                                    
                            }
                        }

                    }
                else
                {
                    monster.speed = monster.initialSpeed;
                    // A storm needs 2.5 seconds of chasing and canSummon to be true. canSummon is
                    // false from a summon until destroyStorm runs, so at most one storm from this
                    // boss exists at a time. A ripe timer waits while the player stays in Attack1
                    // range.
                    if (now >= cd && canSummon) {
                        animator.SetBool("Idle", false);
                        animator.SetBool("Chase", false);
                        // The strike point is fixed at cast time, so a player who moves out of the
                        // storm within half a second avoids the strike.
                        attack2Position = player.transform.position;
                        Instantiate(death2effect, attack2Position, Quaternion.identity);
                        now = 0;
                        canSummon = false;
                        animator.SetTrigger("Attack2");
                        StartCoroutine(waitStorm());
                        StartCoroutine(destroyStorm());
                            
                        }
                    else
                    {
                        // waitAttackAnim is shared with Attack1, so Chase also resumes only 0.2
                        // seconds after a swing.
                        if (Time.time - waitAttackAnim >= 0.2)
                        {
                            animator.SetBool("Chase", true);

                        }
                    }
                }
            }

        }
    }


    public void TakeDamage(float damage)
        {
            // A dead boss takes no more hits, so the death plays and waitDie starts once.
            if (dead) return;
            // As with the crow, damage strictly below health stuns, while equal or greater damage
            // kills.
            if (monster.health > damage)
            {
                damagedCountDown = 0;
                damaged = true;
                animator.SetBool("Idle", false);
                animator.SetBool("Chase", false);
                animator.SetTrigger("Damaged");
                AudioManager.instance.PlaySoundEffect("DeathHurt");
                monster.health = monster.health - damage;
                monster.healthBar.SetHealth(monster.health);
            }
            else
            {
                animator.SetBool("Idle", false);
                animator.SetBool("Chase", false);
                if (!dead)
                {
                    animator.SetTrigger("Death");
                    AudioManager.instance.PlaySoundEffect("DeathDie");

                }
                dead = true;
                
                StartCoroutine(waitDie());
                
                
            }
        }

    private IEnumerator waitDie()
    {
        monster.healthBar.SetHealth(0);
        GameObject effect = GameObject.FindGameObjectWithTag("DeathA2E");
        Destroy(effect);
        yield return new WaitForSeconds(0.9f);
        // The wall swap and the portal wait for the 0.9-second delay; the parent object, and this
        // boss with it, is destroyed last.
        stoneWall.SetActive(false);
        broken.SetActive(true);
        portal.SetActive(true);
        Destroy(transform.parent.gameObject);
        
        
    }

    private IEnumerator attack1WaitAnime()
    {
        yield return new WaitForSeconds(0.4f);
        gc.AttackPlayer(monster.damage);
        AudioManager.instance.PlaySoundEffect("DeathAttack");
    }

    private IEnumerator waitStorm()
    {
        yield return new WaitForSeconds(0.5f);
        // Looked up by tag after 0.5 seconds; when the boss has died since, waitDie has removed the
        // storm and there is nothing to strike.
        GameObject storm = GameObject.FindGameObjectWithTag("DeathA2E");
        if (storm == null) yield break;
        // Whether the strike lands depends only on DeathStormDetect at the half-second mark; the
        // sound plays either way.
        dst = storm.GetComponent<DeathStormDetect>();
        if (dst.playerInDeathStorm) {
            Debug.Log("Attack");
            gc.AttackPlayer(strikeDamage);
            
        }
        AudioManager.instance.PlaySoundEffect("DeathAttack");
    }

    private IEnumerator destroyStorm() {
        yield return new WaitForSeconds(1f);
        Debug.Log("delete");
        GameObject effect = GameObject.FindGameObjectWithTag("DeathA2E");
        Destroy(effect);
        canSummon = true;
    }

}
