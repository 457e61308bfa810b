/*
 * Fires the fireball prefab from fireballPos on a fixed interval while the tagged Player is within
 * 10 units.
 */
using UnityEngine;

public class FireWormAttacking : MonoBehaviour
{
    public GameObject fireball;
    public Transform fireballPos;
    private float timer;
    public float cd;
    private GameObject player;


    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        float dis = Vector2.Distance(transform.position, player.transform.position);
        Debug.Log(dis);
        if (dis < 10f)
        {

            // The timer advances only while the player is in range and keeps its value when the
            // player leaves, so a shot can come soon after re-entry. It resets to 0 after each
            // shot.
            timer += Time.deltaTime;
            if (timer > cd)
            {
                timer = 0;
                shoot();
            }
        }
    }

    void shoot()
    {
        Instantiate(fireball, fireballPos.position, Quaternion.identity);
    }
}
