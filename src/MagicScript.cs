/*
 * Wizard spell that flies at speed force toward the player's position at spawn time. It vanishes
 * after 5 seconds or on hitting a Player or Arrow tag, and deals 4 damage through
 * GameController.AttackPlayer when the collider carries a PlayerController.
 */
using UnityEngine;

public class MagicScript : MonoBehaviour
{
    private GameObject player;
    private Rigidbody2D rb;
    public float force;
    private float timer;
    private GameController gc;


    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        player = GameObject.FindGameObjectWithTag("Player");
        Vector2 direction = player.transform.position - transform.position;
        rb.velocity = direction.normalized * force;
        float rot = Mathf.Atan2(-direction.y, -direction.x) * Mathf.Rad2Deg;
        // Without the 180-degree offset the fireballs use, +x points back toward the caster;
        // direction (1, 0) gives rotation 180.
        transform.rotation = Quaternion.Euler(0, 0, rot);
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
		// Unlike Fireball, a Ground hit does not remove the spell.
		if (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Arrow"))
		{
            PlayerController playerController = other.GetComponent<PlayerController>();
            gc = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
            AudioManager.instance.PlaySoundEffect("WizardSpellHitObject");
            Destroy(gameObject);
            if (playerController != null)
            {
            gc.AttackPlayer(4f);
            }
		}
    }
}
