/*
 * Enemy projectile that flies toward the player's position at spawn time and expires after 5
 * seconds. On a Player, Ground or Arrow collider it explodes and removes itself. It deals 6 damage
 * through GameController.AttackPlayer only when the collider it hit carries a PlayerController.
 */
using UnityEngine;

public class Fireball : MonoBehaviour
{
    private GameObject player;
    private Rigidbody2D rb;
    public float force;
    private float timer;

    public Transform explodePos;
    public GameObject explodeEffect;

    private GameController gc;


    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        player = GameObject.FindGameObjectWithTag("Player");
        Vector2 direction = player.transform.position - transform.position;
        rb.velocity = direction.normalized * force;
        // Uses the same facing rule as the worm's fireball: the angle of the reversed direction
        // plus 180 degrees aligns +x with the travel.
        float rot = Mathf.Atan2(-direction.y, -direction.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0, 0, rot + 180);
    }

    void Update()
	{
		timer += Time.deltaTime;
		if (timer > 5f)
		{
            Destroy(gameObject);
		}
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Ground") || other.gameObject.CompareTag("Arrow"))
        {
            PlayerController playerController = other.GetComponent<PlayerController>();
            gc = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
            AudioManager.instance.PlaySoundEffect("FireballHitObject");
            GameObject explode = Instantiate(explodeEffect, explodePos.transform.position, explodePos.transform.rotation);
            // The explosion effect is removed after 0.5 s. Destroy takes effect at the end of the
            // frame, so the damage call below still runs.
            Destroy(explode, 0.5f);
            Destroy(gameObject);
            if (playerController != null)
            {
            gc.AttackPlayer(6f);

            }
        }
    }
}
