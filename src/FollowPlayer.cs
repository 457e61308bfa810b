using UnityEngine;

/// <summary>
/// Trigger zone flag that is true while a Player-tagged collider overlaps it.
/// </summary>
public class FollowPlayer : MonoBehaviour
{
    public bool detected;
    private GameObject md;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // Multiple player colliders share one flag, so leaving with any of them clears it.
            detected = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            detected = false;
        }
    }
}
