using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Reads input-free movement requests from PlayerMovement each physics step; grounding is
/// recomputed every FixedUpdate, so isGrounded is only current as of the last physics step.
/// </summary>
public class PlayerController : MonoBehaviour
{
    [SerializeField] private float jumpForce = 400f;
    [SerializeField] private float movementSmoothing = 0.05f;
    [SerializeField] private bool airControl;
    [SerializeField] private LayerMask groundLayer;
    [SerializeField] private Transform checkGrounded;
    [SerializeField] private Transform checkCeiling;
    [SerializeField] private Collider2D disableRollCollider;
    [SerializeField] private Transform arrowPosition;

    [Header("Roll Settings")]
    [Space]
    [SerializeField] private float rollSpeed = 10f;
    [SerializeField] private float rollDuration = 1f;
    [SerializeField] private float rollCooldown = 1f;

    /// <summary>
    /// Both radii are in world units around their check transforms; raising them detects ground or
    /// ceiling from further away.
    /// </summary>
    const float groundedRadius = 0.2f; // Radius of the overlap circle to detemine if grounded
    public bool isGrounded;
    const float ceilingRadius = 0.2f; // Radius of the overlap circle to detemine if can stand up
    private Rigidbody2D rb;
    private bool facingRight = true; // For determining which way the player is currently facing
    private Vector3 velocity = Vector3.zero;

    [Header("Events")]
    [Space]

    public UnityEvent onLandEvent;

    [System.Serializable]
    public class BoolEvent : UnityEvent<bool> { }

    public BoolEvent onRollEvent;
    private bool wasRolling = false;
    public bool isRolling;
    public bool canRoll;

    public PlayerMovement pm;
    public Animator animator;

    private void Awake() {
        rb = GetComponent<Rigidbody2D>();

        // Unity normally creates serialized events itself; these guards only matter when the
        // component is added from code.
        if (onLandEvent == null) onLandEvent = new UnityEvent();
        if (onRollEvent == null) onRollEvent = new BoolEvent();
    }

    private void Start()
    {
        canRoll = true;
    }

    private void FixedUpdate()
    {
        bool wasGrounded = isGrounded;
        // Cleared before the overlap test so that a frame with no ground hit leaves the player
        // airborne.
        isGrounded = false;

        Collider2D[] colliders = Physics2D.OverlapCircleAll(checkGrounded.position, groundedRadius, groundLayer);
        foreach (Collider2D collider in colliders)
        {
            // The player's own collider may sit on the ground layer, so it is skipped or the
            // player would always count as grounded.
            if (collider.gameObject != gameObject)
            {
                isGrounded = true;
                // Fires only on the transition from airborne to grounded, using the value saved
                // before the reset.
                if (!wasGrounded) onLandEvent.Invoke();
            }
        }
    }

    public void Move(float move, bool roll, bool jump) {
        // If crouching, check to see if the character can stand up
        if (!roll) {
            // If the character has a ceiling preventing them from standng up, keep them rolling
            if (Physics2D.OverlapCircle(checkCeiling.position, ceilingRadius, groundLayer)) {
                // Forces the roll state while something overhead is within ceilingRadius, so the
                // roll collider stays off under low ceilings.
                roll = true;
            }
        }

        // only control the player if grounded or airControl is turned on
        if (isGrounded || airControl) {
            // If rolling
            if (roll) {
                // wasRolling makes onRollEvent fire once per change of state instead of every
                // call.
                if (!wasRolling) {
                    wasRolling = true;
                    onRollEvent.Invoke(true);
                }

                // Disable one of the colliders when rolling
                if (disableRollCollider != null) {
                    disableRollCollider.enabled = false;
                }
            } else {
                    // Enable the collider when not rolling
                    if (disableRollCollider != null) {
                    disableRollCollider.enabled = true;
                }

                if (wasRolling) {
                    wasRolling = false;
                    onRollEvent.Invoke(false);
                }
            }

            // Move the character by finding the target velocity
            Vector3 targetVelocity = new Vector2(move * 10f, rb.velocity.y);
            // And then smoothing it out and applying it to the character
            rb.velocity = Vector3.SmoothDamp(rb.velocity, targetVelocity, ref velocity, movementSmoothing);

            // If the input is moving the player right and the player is facing left...
            if (move > 0 && !facingRight) {
                // ... flip the player.
                Flip();
            }
            // Otherwise if the input is moving the player left and the player is facing right...
            else if (move < 0 && facingRight) {
                // ... flip the player.
                Flip();
            }
        }
        // If the player should jump...
        if (isGrounded && jump) {
            // Add a vertical force to the player.
            isGrounded = false;
            rb.AddForce(new Vector2(0f, jumpForce));
        }
    }


    private void Flip() {
        facingRight = !facingRight;
        // Rotating by 180 on Y turns transform.right around as well, which PlayerRoll relies on
        // for its push direction.
        transform.Rotate(0.0f, 180.0f, 0.0f);
    }


    /// <summary>
    /// Started from PlayerMovement; canRoll stays false for rollDuration plus rollCooldown (2
    /// seconds with the defaults), so rolls cannot overlap.
    /// </summary>
    public IEnumerator PlayerRoll() {
        canRoll = false;
        isRolling = true;

        animator.SetBool("IsRolling", true);

        // Disable one of the colliders when rolling
        if (disableRollCollider != null) {
            disableRollCollider.enabled = false;
        }

        // A one-off impulse along the facing direction; rollSpeed is a force, not a velocity.
        rb.AddForce(new Vector2(transform.right.x * rollSpeed, 0f));

        yield return new WaitForSeconds(rollDuration);

        isRolling = false;
        animator.SetBool("IsRolling", false);

        // The collider stays disabled through the cooldown as well, not only while isRolling is
        // true.
        yield return new WaitForSeconds(rollCooldown);

        // Enable the collider when not rolling
        if (disableRollCollider != null) {
            disableRollCollider.enabled = true;
        }

        canRoll = true;
    }
}
