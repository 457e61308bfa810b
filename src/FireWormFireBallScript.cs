/*
 * Launches a projectile at speed force toward where the player is at spawn time, then removes it
 * after 10 seconds or when it touches the Player.
 */
using UnityEngine;

public class FireWormFireBallScript : MonoBehaviour
{
    private GameObject player;
    private Rigidbody2D rb;
    public float force;
    private float timer;


    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        player = GameObject.FindGameObjectWithTag("Player");
        Vector2 direction = (player.transform.position - transform.position).normalized * force;
        rb.velocity = direction;
        // Negating direction and adding 180 degrees points +x along the travel; for example,
        // direction (1, 0) gives 180 + 180 = 360, which is 0.
        float rot = Mathf.Atan2(-direction.y, -direction.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0, 0, rot + 180);
    }

    void Update()
    {
        timer += Time.deltaTime;
        if (timer > 10f)
        {
            Destroy(gameObject);
        }
    }
 

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
           Destroy(gameObject);
        }
    }
}
