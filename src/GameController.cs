/*
 * Holds the level's player state and rules: health with its bar, damage values, collected ancient
 * keys, the portal, and win or lose. Player health and the key count are static fields, reset in
 * Start on each level load. Lose plays a death animation, then opens GameOverMenu after 1.5
 * seconds. Victory records the best key count for the level in MainMenu before opening
 * VictoryMenu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public SpriteRenderer player;
    public Animator playerAnim;
    public PlayerMovement pm;

    public static float playerHealth;
    public float maxPlayerHealth = 100;
    public Image healthBarSprite;
    public HealthBar healthBar;
    private Color addHealthColour = new Color(0.34f, 0.91f, .29f);

    public float initialPlayerDamage;
    public float playerDamage;
    public float doublePlayerDamage;

    public bool canTakeDamage;

    public const int totalNumOfAncientKeys = 5;
    public static int keysCollected;
    public TextMeshProUGUI ancientKeyText;
    private Color notEnoughtAncientKey = new Color(0.6f, 0f, 0f);
    private Color enoughtAncientKey = new Color(0f, 0.6f, 0f);

    public PowerUp powerUp;

    public Animator portal;
    public bool openPortal;

    public VictoryMenu victoryMenu;
    public GameOverMenu gameOverMenu;

    public bool win;


    void Start()
    {
        
        playerHealth = maxPlayerHealth;
        healthBar.SetMaxHealth(maxPlayerHealth);

        initialPlayerDamage = playerDamage;
        // playerDamage as set in the Inspector is the base, and the doubled value is stored
        // alongside it, so 10 base damage gives 20.
        doublePlayerDamage = playerDamage * 2;

        keysCollected = 0;
        // Shows for example 0/5; the text turns green once three keys are held, which is also the
        // portal threshold.
        ancientKeyText.text = keysCollected.ToString() + "/" + totalNumOfAncientKeys.ToString();
        ancientKeyText.color = notEnoughtAncientKey;
        
        portal.SetBool("OpenPortal", false);
        openPortal = false;

        playerAnim.ResetTrigger("Die");

        canTakeDamage = true;

        win = false;

    }

    // Update is called once per frame
    void Update()
    {
        if (keysCollected >= 3) {
            ancientKeyText.color = enoughtAncientKey;
        }
    }

    public void AttackPlayer(float damage) {
        // canTakeDamage is cleared on death, so later hits are ignored.
        if (!canTakeDamage) {
            return;
        }
        StartCoroutine(InstantHurtEffect());
        AudioManager.instance.PlaySoundEffect("PlayerHurt");
        playerHealth -= damage;
        healthBar.SetHealth(playerHealth);
        if (playerHealth <= 0)
        {
            // Health is clamped at zero; with 3 health and a 5-damage hit it becomes 0 and Lose
            // starts.
            playerHealth = 0;
            Lose();
        }
    }

    public void HealPlayer(float healValue)
    {
        if (!pm.isDead) {
            StartCoroutine(ColourHealthBar());
            playerHealth += healValue;
            // Healing caps at maxPlayerHealth: 95 plus 20 with a max of 100 gives 100.
            if (playerHealth >= maxPlayerHealth)
            {
                playerHealth = maxPlayerHealth;
            }
            healthBar.SetHealth(playerHealth);
        }
    }

    public void CollectAncientKey() {
        keysCollected++;
        ancientKeyText.text = keysCollected.ToString() + "/" + totalNumOfAncientKeys.ToString();

        // Three of the five keys open the portal; each later key sets it again.
        if (keysCollected >= 3) {
            portal.SetBool("OpenPortal", true);
            openPortal = true;
        }
    }

    public void CollectPowerUp(string tag) {
        if (tag == "LethalStrike") {
            powerUp.UpdatePowerUp(1);
        } else if (tag == "CelestialAegis") {
            powerUp.UpdatePowerUp(2);
        } else if (tag == "TurboThrust") {
            powerUp.UpdatePowerUp(3);
        }
    }

    private void Lose() {
        StartCoroutine(PlayerDeathAnimation());
    }

    public void Victory() {
        win = true;
        // The slot index is buildIndex minus one, and both branches keep the larger of the stored
        // and current counts.
        if (MainMenu.maxKeysCollectedArray[SceneManager.GetActiveScene().buildIndex-1] == 0) {
            MainMenu.maxKeysCollectedArray[SceneManager.GetActiveScene().buildIndex-1] = keysCollected;
        } else if (keysCollected > MainMenu.maxKeysCollectedArray[SceneManager.GetActiveScene().buildIndex-1]) {
            MainMenu.maxKeysCollectedArray[SceneManager.GetActiveScene().buildIndex-1] = keysCollected;
        }
        victoryMenu.WinLevel();
    }

    IEnumerator InstantHurtEffect()
    {
        player.color = Color.red;
        yield return new WaitForSeconds(0.05f);
        player.color = Color.white;
    }

    /// <summary>
    /// Marking the player dead and zeroing horizontalMove come before the wait; the 1.5 seconds let
    /// the Die animation play before the game-over menu appears.
    /// </summary>
    IEnumerator PlayerDeathAnimation() {
        playerAnim.SetTrigger("Die");
        pm.isDead = true;
        pm.horizontalMove = 0;
        canTakeDamage = false;
        yield return new WaitForSeconds(1.5f);
        gameOverMenu.LoseLevel();
    }

    /// <summary>
    /// Flashes the health bar green and red twice, 0.8 seconds in all, and ends red.
    /// </summary>
    IEnumerator ColourHealthBar() {
        for (int i = 0; i < 2; i++)
        {
            healthBarSprite.color = addHealthColour;
            yield return new WaitForSeconds(.2f);
            healthBarSprite.color = Color.red;
            yield return new WaitForSeconds(.2f);
        }
    }

}
