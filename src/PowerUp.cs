/*
 * Holds one collected power-up and runs it as a timed effect. UpdatePowerUp stores an index (1
 * Lethal Strike, 2 Celestial Aegis, 3 Turbo Thrust, 0 clears) and shows the matching icon.
 * Pressing UsePowerUp while holding one, and while not dead, calls ActivatePowerUp, which resets
 * every stat to base, loads the chosen duration into powerUpCD and raises one activate flag.
 * Update then applies that effect, counts down on screen and restores the base value at zero.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PowerUp : MonoBehaviour
{
    /// <summary>
    /// This tint is used only while Celestial Aegis runs; the other effects and the Aegis expiry
    /// paint the bar red.
    /// </summary>
    Color immortalHealthColour = new Color(0.09f, 0.43f, 0.45f);

    public PlayerMovement pm;
    private GameController gc;
    public Bow bow;
    public Image healthBar;
    public TextMeshProUGUI timeText;

    /// <summary>
    /// 0 means nothing is held, and 1 to 3 select an effect, as in the branches of UpdatePowerUp
    /// and ActivatePowerUp.
    /// </summary>
    private int currentPowerUp;

    public GameObject LethalStrikeIcon;
    public GameObject CelestialAegisIcon;
    public GameObject TurboThrustIcon;
    public GameObject LethalStrikeEffect;
    public GameObject CelestialAegisEffect;
    public GameObject TurboThrustEffect;

    public bool hasPowerUp;
    /// <summary>
    /// canActivate stays true for the whole run, so Update reapplies the setup block every frame
    /// until expiry.
    /// </summary>
    public bool canActivate;

    public bool activateLethalStrike;
    public bool activateCelestialAegis;
    public bool activateTurboThrust;

    /// <summary>
    /// These durations, in seconds, are copied into powerUpCD when an effect is activated.
    /// </summary>
    public float LethalStrikeTime = 10f;
    public float CelestialAegisTime = 8f;
    public float TurboThrustTime = 10f;

    /// <summary>
    /// Remaining seconds of the running effect, shared by all three branches of Update.
    /// </summary>
    public float powerUpCD;
    

    // Start is called before the first frame update
    void Start()
    {
        gc = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();

        timeText.enabled = false;

        LethalStrikeIcon.SetActive(false);
        CelestialAegisIcon.SetActive(false);
        TurboThrustIcon.SetActive(false);

        LethalStrikeEffect.SetActive(false);
        CelestialAegisEffect.SetActive(false);
        TurboThrustEffect.SetActive(false);
                
        activateLethalStrike = false;
        activateCelestialAegis = false;
        activateTurboThrust = false;

        hasPowerUp = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("UsePowerUp") && hasPowerUp && !pm.isDead) {
            ActivatePowerUp(currentPowerUp);
        }

        // In the else-if chain only the first raised flag runs; ActivatePowerUp raises just one.
        if (activateLethalStrike) {
            if (canActivate) {
                healthBar.color = Color.red;

                LethalStrikeEffect.SetActive(true);
                CelestialAegisEffect.SetActive(false);
                TurboThrustEffect.SetActive(false);

                timeText.enabled = true;

                gc.playerDamage = gc.doublePlayerDamage;
            }
            // The timer is reduced, and the result is cut to a whole number for display: 9.7
            // seconds left shows 9, and the final second shows 0.
            int num = (int)(powerUpCD -= Time.deltaTime);
            timeText.text = num.ToString();
            if (powerUpCD <= 0) {
                canActivate = false;
                activateLethalStrike = false;

                gc.playerDamage = gc.initialPlayerDamage;

                LethalStrikeEffect.SetActive(false);
                timeText.enabled = false;

                AudioManager.instance.PlaySoundEffect("DeactivatePowerUps");                
            }

        }

        else if (activateCelestialAegis) {
            if (canActivate) {
                healthBar.color = immortalHealthColour;

                LethalStrikeEffect.SetActive(false);
                CelestialAegisEffect.SetActive(true);
                TurboThrustEffect.SetActive(false);

                timeText.enabled = true;

                // Immunity is GameController's canTakeDamage flag, set back to true at expiry or
                // at the next activation.
                gc.canTakeDamage = false;
            }
            int num = (int)(powerUpCD -= Time.deltaTime);
            timeText.text = num.ToString();
            if (powerUpCD <= 0) {
                healthBar.color = Color.red;

                canActivate = false;
                activateCelestialAegis = false;

                gc.canTakeDamage = true;

                CelestialAegisEffect.SetActive(false);
                timeText.enabled = false;

                AudioManager.instance.PlaySoundEffect("DeactivatePowerUps");
            }
        }

        else if (activateTurboThrust) {
            if (canActivate) {
                healthBar.color = Color.red;

                LethalStrikeEffect.SetActive(false);
                CelestialAegisEffect.SetActive(false);
                TurboThrustEffect.SetActive(true);

                timeText.enabled = true;

                // Turbo Thrust swaps bow.fireRate for bow.doubleFireRate until the timer runs out.
                bow.fireRate = bow.doubleFireRate;
            }
            int num = (int)(powerUpCD -= Time.deltaTime);
            timeText.text = num.ToString();
            if (powerUpCD <= 0) {
                canActivate = false;
                activateTurboThrust = false;

                bow.fireRate = bow.initialFireRate;

                TurboThrustEffect.SetActive(false);
                timeText.enabled = false;

                AudioManager.instance.PlaySoundEffect("DeactivatePowerUps");
            }
        }
    }

    // Update the current power up in use
    public void UpdatePowerUp(int num) {
        currentPowerUp = num;
        if (currentPowerUp == 1) {
            LethalStrikeIcon.SetActive(true);
            CelestialAegisIcon.SetActive(false);
            TurboThrustIcon.SetActive(false);

            hasPowerUp = true;
        }
        else if (currentPowerUp == 2) {
            LethalStrikeIcon.SetActive(false);
            CelestialAegisIcon.SetActive(true);
            TurboThrustIcon.SetActive(false);

            hasPowerUp = true;
        }
        else if (currentPowerUp == 3) {
            LethalStrikeIcon.SetActive(false);
            CelestialAegisIcon.SetActive(false);
            TurboThrustIcon.SetActive(true);

            hasPowerUp = true;
        }
        else if (currentPowerUp == 0) {
            // Index 0 zeroes the timer, hides all icons and effects, clears the activate flags and
            // drops hasPowerUp; an index outside 0 to 3 only changes currentPowerUp.
            powerUpCD = 0;

            LethalStrikeIcon.SetActive(false);
            CelestialAegisIcon.SetActive(false);
            TurboThrustIcon.SetActive(false);

            LethalStrikeEffect.SetActive(false);
            CelestialAegisEffect.SetActive(false);
            TurboThrustEffect.SetActive(false);
                
            activateLethalStrike = false;
            activateCelestialAegis = false;
            activateTurboThrust = false;

            hasPowerUp = false;
        }
    }

    // Activate a power up
    public void ActivatePowerUp(int index) {
        // Every activation first puts damage, damage immunity and fire rate back to base, so
        // switching effects mid-run cannot leave an earlier bonus in place.
        currentPowerUp = 0;
        gc.playerDamage = gc.initialPlayerDamage; // For reset purpose
        gc.canTakeDamage = true;
        bow.fireRate = bow.initialFireRate;
        
        if (index == 0) {
            Debug.Log("No power-up!");
        } else if (index == 1) {
            // A fresh duration restarts the countdown even if the same effect is already running.
            powerUpCD = LethalStrikeTime;
            canActivate = true;
            activateLethalStrike = true;
            activateCelestialAegis = false;
            activateTurboThrust = false;
        }
        else if (index == 2) {
            powerUpCD = CelestialAegisTime;
            canActivate = true;
            activateLethalStrike = false;
            activateCelestialAegis = true;
            activateTurboThrust = false;
        }
        else if (index == 3) {
            powerUpCD = TurboThrustTime;
            canActivate = true;
            activateLethalStrike = false;
            activateCelestialAegis = false;
            activateTurboThrust = true;
        }

        // Icons are hidden and the sound played only for indices 1 to 3; index 0 leaves the icons
        // as they were.
        if (index == 1 || index == 2 || index == 3) {
            LethalStrikeIcon.SetActive(false);
            CelestialAegisIcon.SetActive(false);
            TurboThrustIcon.SetActive(false);

            AudioManager.instance.PlaySoundEffect("ActivatePowerUps");
        }
    }
}
