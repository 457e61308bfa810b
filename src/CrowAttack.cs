/*
 * Tracks whether an object tagged Player overlaps this trigger collider. CrowController reads
 * inAttackRange every frame to decide whether the crow may swing.
 */
using UnityEngine;

public class CrowAttack : MonoBehaviour
{
    public bool inAttackRange;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void OnTriggerEnter2D(Collider2D other) {
            if(other.CompareTag("Player"))
            {
               inAttackRange = true;
            }    
    }

    public void OnTriggerExit2D(Collider2D other) {
            if(other.CompareTag("Player"))
            {
               inAttackRange = false;
            }
    }
}
