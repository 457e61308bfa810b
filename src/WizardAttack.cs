/*
 * Fires the magic prefab from MagicPos on a fixed interval while the tagged Player is within 4
 * units.
 */
using UnityEngine;

public class WizardAttack : MonoBehaviour
{
    public GameObject magic;
    public Transform MagicPos;
    private float timer;
    public float attackCD;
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
        if (dis < 4f)
        {

            // The timer counts only while the player is in range, keeps its value when the player
            // leaves, and resets after each shot, so shots are at least attackCD seconds of
            // in-range time apart.
            timer += Time.deltaTime;
            if (timer > attackCD)
            {
                timer = 0;
                shoot();
            }
        }
    }

    void shoot()
    {
        Instantiate(magic, MagicPos.position, Quaternion.identity);
    }
}
