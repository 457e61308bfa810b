/*
 * Turns input into calls on PlayerController. Update samples the horizontal axis and the jump and
 * roll buttons, and FixedUpdate passes the stored speed and jump request to controller.Move. Both
 * stop while the player is dead or in the middle of a roll.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public PlayerController controller;
    public Animator animator;
    public Bow bow;

    public float moveSpeed = 40f;
    public float horizontalMove;
    bool jump;
    bool roll;

    
    public bool isAttacking = false;
    public bool isDead = false;

    // Start is called before the first frame update
    void Start()
    {
        isDead = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isDead) {
            if (controller.isRolling) {
                return;
            }

            if (isAttacking) {
                horizontalMove = 0f;
            }

            horizontalMove = Input.GetAxisRaw("Horizontal") * moveSpeed;
            animator.SetFloat("Horizontal", Mathf.Abs(horizontalMove));

            if (Input.GetButtonDown("Jump")) {
                // jump is latched here and cleared only after FixedUpdate has passed it to Move,
                // so a press that falls between physics steps is kept.
                jump = true;
                animator.SetBool("IsJumping", true);
            }


            // A roll starts only when the player is grounded and canRoll is set; PlayerRoll clears
            // canRoll and sets it again after its cooldown.
            if (Input.GetButtonDown("Roll") && controller.canRoll && controller.isGrounded) { 
                    StartCoroutine(controller.PlayerRoll());
            } 
        }
    }

    public void OnLanding() {
        animator.SetBool("IsJumping", false);
    }

    public void OnRolling(bool isRolling) {
        animator.SetBool("IsRolling", isRolling);
    }

    void FixedUpdate()
    {
        if (!isDead) {
            if (controller.isRolling) {
                return;
            }

            // Move below gets horizontalMove times fixedDeltaTime: a full press at moveSpeed 40
            // with 0.02-second steps gives 0.8.
            if (isAttacking) {
                horizontalMove = 0;
            }

            // Move our character
            controller.Move(horizontalMove * Time.fixedDeltaTime, roll, jump );
            jump = false;
        }
    }
}
