/*
 * Ends the level when an object tagged Player enters this trigger, but only once
 * GameController.openPortal is true; it then calls Victory and hides the assigned player object.
 */
using UnityEngine;

public class Portal : MonoBehaviour
{
    private GameController gc;
    public GameObject player;

    // Start is called before the first frame update
    void Start()
    {
        gc = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        player.SetActive(true);
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.CompareTag("Player")) {
            if (gc.openPortal) {
                gc.Victory();    
                player.SetActive(false);
            }
        }
    }
}
