/*
 * Tracks integer health for an enemy and plays a hurt trigger on each hit. Once health reaches 0
 * or below, it sets isDead and disables both its Collider2D and this component.
 */
using UnityEngine;

public class HurtAndDIe : MonoBehaviour
{
    public int maxHealth = 100;
    int currentHealth;

    public Animator animator;

    // Start is called before the first frame update
    void Start()
    {
        currentHealth = maxHealth;
    }

    public void takeDamage(int damage)
    {
        currentHealth = currentHealth - damage;

        // Fires even on the killing hit, before isDead is set.
        animator.SetTrigger("Hurt");

        if (currentHealth <= 0)
        {
            Die();
        }
    }

    void Die()
    {
        Debug.Log("Enemy Died!");

        animator.SetBool("isDead", true);

        GetComponent<Collider2D>().enabled = false;
        this.enabled = false;
    }
}
