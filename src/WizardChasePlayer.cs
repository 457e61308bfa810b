using UnityEngine;

/// <summary>
/// Trigger flags read by Wizard; changedSpeed marks an unconsumed chase edge.
/// </summary>
public class WizardChasePlayer : MonoBehaviour
{

    public bool chase;
    public bool changedSpeed;
    // Start is called before the first frame update
    void Start()
    {

    }


    void Update()
    {
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            chase = true;
            // Toggling changedSpeed on both enter and exit makes Wizard scale speed once per
            // transition; an enter and exit that it has not read yet cancel out.
            changedSpeed = !changedSpeed;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            chase = false;
            changedSpeed = !changedSpeed;
        }
    }
}
