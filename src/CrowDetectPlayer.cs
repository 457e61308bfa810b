/*
 * Sets chasing while an object tagged Player is inside this trigger. CrowController reads the flag
 * every frame to choose between patrolling and chasing.
 */
using UnityEngine;

public class CrowDetectPlayer : MonoBehaviour
{
    public bool chasing;

    void Start()
    {
        
    }

    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.CompareTag("Player")) {
            chasing = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other) {
        if (other.CompareTag("Player")) {
            chasing = false;
        }
    }
}
