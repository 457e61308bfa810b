using UnityEngine;

/// <summary>
/// Teleports the player to destination and switches the boss music on or off depending on
/// fightBoss.
/// </summary>
public class BossStagePortal : MonoBehaviour
{
    public Vector2 destination;
    public bool fightBoss;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.CompareTag("Player")) {
            other.transform.position = destination;
            if (fightBoss) {
                AudioManager.instance.StartBossTheme();
            }
            else {
                AudioManager.instance.EndBossTheme();
            }
      }
    }
}
