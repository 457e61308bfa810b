/*
 * Controls a flying enemy that patrols between its start x and start x plus moveDistance. It flies
 * straight at the player while a child WizardChasePlayer reports chase. The child toggles
 * changedSpeed on each enter or exit, and Update then doubles or halves moveSpeed once and clears
 * the flag. A hit freezes movement for about 0.3 seconds. A lethal hit plays the death, and the
 * object is destroyed after 0.4 seconds. Every hit is forwarded to the child
 * MonsterHealthController. Start must run before Update, because the player and the child
 * components are looked up there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Wizard : MonoBehaviour
{

    private GameController gc;
    private PlayerController pc;
    private MonsterHealthController mhc;
    private WizardAttack wa;
    private WizardChasePlayer wcp;
    /// <summary>
    /// Copy of the transform's scale; only its x sign is changed and written back, so y keeps the
    /// value read at Start.
    /// </summary>
    private Vector2 localScale;

    private GameObject player;

    private float lastAttack;
    private float waitAttackAnim;
    private float damagedCountDown;


    private float moveToRight;
    private float moveToLeft;
    public float moveSpeed;
    public float moveDistance;
    private bool isMoveRight = true;
    public float attackCD;
    public float damage;
    public float health;
    /// <summary>
    /// True while the wizard's collider touches the Player; during that time it hovers idle instead
    /// of pushing into the player.
    /// </summary>
    private bool touched;
    private bool dead;
    private bool damaged;

    public Animator animator;

    public AudioClip wizardHurt;
    public AudioClip wizardDie;
    public AudioClip wizardAttack;
    public AudioSource audioSrc;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        gc = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        pc = FindObjectOfType<PlayerController>();
        // Replaces any AudioSource assigned in the inspector with the one on this object.
        audioSrc = GetComponent<AudioSource>();

        wcp = GetComponentInChildren<WizardChasePlayer>();
        mhc = GetComponentInChildren<MonsterHealthController>();
        wa = GetComponentInChildren<WizardAttack>();

        localScale = transform.localScale;

        // Patrol bounds are fixed in world space at Start; starting at x 3 with moveDistance 5
        // patrols from 3 to 8.
        moveToRight = transform.position.x + moveDistance;
        moveToLeft = transform.position.x;
    }

    // Update is called once per frame
    void Update()
    {
        lastAttack += Time.deltaTime;

        // While hurt or dead, no movement or facing code runs; damagedCountDown clears damaged
        // once it passes 0.3 seconds.
        if (dead || damaged)
        {
            Debug.Log("Wizard is under attack / dying");
            if (damaged)
            {
                damagedCountDown += Time.deltaTime;
                if (damagedCountDown > 0.3)
                {
                    damaged = false;
                }
            }
        }
        else
        {
            if (!wcp.chase)
            {
                // Pairs with the doubling in the chase branch: with moveSpeed 2, entering makes it
                // 4 and leaving brings it back to 2. Clearing the flag makes each change apply
                // once.
                if (wcp.changedSpeed)
                {
                    moveSpeed = moveSpeed / 2;
                    wcp.changedSpeed = false;
                }
                animator.SetBool("isFly", false);
                animator.SetBool("isIdle", true);
                animator.SetTrigger("Idle");
                // Past the right bound isMoveRight becomes false, and past the left bound true.
                if (transform.position.x > moveToRight)
                {
                    isMoveRight = false;
                }
                if (transform.position.x < moveToLeft)
                {
                    isMoveRight = true;
                }

                if (isMoveRight)
                {
                    moveRight();
                }
                else
                {
                    moveLeft();
                }


                // Translate uses local axes, which ignore scale, so -localScale.x turns facing
                // into direction; moveRight sets x to -1, which gives (1, 0) and motion to the
                // right.
                transform.Translate(new Vector2(-localScale.x, 0) * moveSpeed * Time.deltaTime);
            }

            else if (wcp.chase)
            {
                if (!dead || !damaged)
                {
                    if (wcp.changedSpeed)
                    {
                        moveSpeed = moveSpeed * 2;
                        wcp.changedSpeed = false;
                    }


                    // Uses the same sign as patrol: an x scale of 1 faces left when the wizard is
                    // at or right of the player.
                    if (transform.position.x >= player.transform.position.x)
                    {
                        localScale.x = 1;
                    }
                    else
                    {
                        localScale.x = -1;
                    }

                    transform.localScale = localScale;

                    if (!touched)
                    {
                        animator.SetBool("isFly", true);
                        animator.SetBool("isIdle", false);
                        transform.position = Vector2.MoveTowards(transform.position, player.transform.position, (moveSpeed) * Time.deltaTime);
                    }
                    else if (touched)
                    {

                        animator.SetBool("isFly", false);
                        animator.SetBool("isIdle", true);
                        animator.SetTrigger("Idle");
                    }
                }
            }
        }
    }

    public void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            touched = true;
        }
    }

    public void OnCollisionExit2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            touched = false;
        }
    }

    public void takeDamage(float damage)
    {
        // A dead wizard takes no more hits, so the death plays and waitDie starts once.
        if (dead) return;
        // Only health strictly greater than damage survives, so equal damage takes the death
        // branch.
        if (health > damage)
        {
            damagedCountDown = 0;
            damaged = true;

            animator.SetBool("isIdle", false);
            animator.SetBool("isFly", false);
            animator.SetBool("Hurt", false);
            animator.SetBool("isDead", false);

            audioSrc.PlayOneShot(wizardHurt);

            health -= damage;

        }

        else
        {
            animator.SetBool("isIdle", false);
            animator.SetBool("isFly", false);
            if (!dead)
            {
                animator.SetTrigger("Death");
                audioSrc.PlayOneShot(wizardDie);
            }
            dead = true;
            StartCoroutine(waitDie());
        }
        // Called for both survivable and lethal hits, so the child health display always receives
        // the full damage.
        mhc.deductHealth(damage);
    }

    IEnumerator waitDie()
    {
        yield return new WaitForSeconds(0.4f);
        // Destroys this object itself, not a parent.
        Destroy(gameObject);
    }

    /// <summary>
    /// moveRight and moveLeft only set the direction flag and the facing; the motion comes from the
    /// Translate in Update.
    /// </summary>
    private void moveRight()
    {
        isMoveRight = true;
        localScale.x = -1;
        transform.localScale = localScale;
    }

    void moveLeft()
    { 
        isMoveRight = false;
        localScale.x = 1;
        transform.localScale = localScale;
    }


}
