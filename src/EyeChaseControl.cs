/*
 * Turns the linked Eye's chase on while a DetectPlayer-tagged collider is inside this trigger and
 * off when it leaves.
 */
using UnityEngine;

public class EyeChaseControl : MonoBehaviour
{
    
    public Eye eye;

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.CompareTag("DetectPlayer")) {
            eye.chase = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision) {
        if (collision.CompareTag("DetectPlayer")) {
            eye.chase = false;
        }
    }

}
