/*
 * Moves this object straight toward the tagged Player while the player is closer than lineOfSite
 * but farther than attackRange. When the object is selected in the editor, it draws both radii as
 * green circles.
 */
using UnityEngine;

public class FireWormChasePlayer : MonoBehaviour
{
    public float speed;
    private Transform player;

    public float lineOfSite;
    public float attackRange;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    // Update is called once per frame
    void Update()
    {
        float dis = Vector2.Distance(player.position, transform.position);
        // Inside attackRange the worm stops, holding its distance instead of overlapping the
        // player.
        if (dis < lineOfSite && dis > attackRange)
        {
            transform.position = Vector2.MoveTowards(transform.position, player.position, speed * Time.deltaTime);
        }
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, lineOfSite);
        Gizmos.DrawWireSphere(transform.position, attackRange);

    }
}
