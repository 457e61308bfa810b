/*
 * Sets inAttackRange while an object tagged Player overlaps this trigger. DeathController reads
 * the flag every frame to halt the boss and use its close attack.
 */
using UnityEngine;

public class DeathAttack : MonoBehaviour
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
