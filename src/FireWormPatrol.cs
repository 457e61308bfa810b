/*
 * Walks a Rigidbody2D back and forth between pointA and pointB by setting horizontal velocity,
 * mirroring the sprite at each end. While the tagged Player is within 10 units, it stops and plays
 * an attack animation. currentPoint decides both the sign of the velocity and the facing, so every
 * flip is paired with a change of currentPoint.
 */
using UnityEngine;

public class FireWormPatrol : MonoBehaviour
{

    public GameObject pointA;
    public GameObject pointB;
    private GameObject player;
    private Rigidbody2D rb;
    private Animator anim;
    private Transform currentPoint;
    public float speed;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        // Heading for pointB means +x velocity whichever side pointB is on, because Update uses
        // only currentPoint to pick the sign.
        currentPoint = pointB.transform;
        anim.SetBool("isRunning", true);
        player = GameObject.FindGameObjectWithTag("Player"); }

    // Update is called once per frame
    void Update()
    {
        if (currentPoint == pointB.transform)
        {
            rb.velocity = new Vector2(speed, 0);
        }
        else
        {
            rb.velocity = new Vector2(-speed, 0);
        }

        // The second arrival test sees the new currentPoint, so it switches straight back only if
        // pointA is also within 0.5 units.
        if (Vector2.Distance(transform.position, currentPoint.position) < 0.5f && currentPoint == pointB.transform)
        {
            flip();
            currentPoint = pointA.transform;
        }
        if (Vector2.Distance(transform.position, currentPoint.position) < 0.5f && currentPoint == pointA.transform)
        {
            flip();
            currentPoint = pointB.transform;
        }

        // Every branch below zeroes the velocity, so the worm stands still each frame the player
        // is within 10 units. Once the player leaves, patrol velocity returns on the next frame
        // because it is set at the top of Update.
        if (Vector2.Distance(transform.position, player.transform.position) < 10)
        {
            // Turning to face the player also turns the patrol, so the flip happens once and not
            // every frame.
            if (transform.position.x > player.transform.position.x && currentPoint == pointB.transform )
            {
                flip();
                currentPoint = pointA.transform;
                rb.velocity = new Vector2(0, 0);
                anim.SetBool("Attack", true);
            }
            else
            {
                rb.velocity = new Vector2(0, 0);
                anim.SetBool("Attack", true);
            }

            if(transform.position.x < player.transform.position.x && currentPoint == pointA.transform)
            {
                flip();
                currentPoint = pointB.transform;
                rb.velocity = new Vector2(0, 0);
                anim.SetBool("Attack", true);
            }
            else
            {
                rb.velocity = new Vector2(0, 0);
                anim.SetBool("Attack", true);
            }
        }
        else
        {
            anim.SetBool("Attack", false);
        }
    }

    /// <summary>
    /// Mirrors the sprite by negating the x scale and keeps y and z.
    /// </summary>
    private void flip()
    {
        Vector3 localScale = transform.localScale;
        localScale.x *= -1;
        transform.localScale = localScale;
    }

    /// <summary>
    /// Draws the two 0.5-unit arrival zones and the path between them in the editor.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(pointA.transform.position, .5f);
        Gizmos.DrawWireSphere(pointB.transform.position, .5f);
        Gizmos.DrawLine(pointA.transform.position, pointB.transform.position);
    }
}
