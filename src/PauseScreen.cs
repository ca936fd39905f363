/*
 * Drives the pause, controls and end-of-game overlays from Player flags each frame. gameCompleted
 * takes precedence over paused, and paused over unpaused. The camera noise effect is the backdrop
 * whenever an overlay is up. A play timer runs only in unpaused, uncompleted frames and is printed
 * on the stats screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;

public class PauseScreen : MonoBehaviour
{
    public Text healthText, ammoText, shootUnlocked, stickUnlocked, dashUnlocked, megaShootUnlocked, upgradesFoundText, statsScreenText;
    GameObject player;
    Player playerScript;
    Image image;
    public Image controlScreen;
    /// <summary>
    /// True shows the stats page and false shows the controls page. It is kept between pauses, so
    /// the last page shown comes back unless Pause is pressed.
    /// </summary>
    bool isOnPauseScreen;
    public Image creditsScreen, statsScreen;
    NoiseAndGrain noiseFilter;
    /// <summary>
    /// Play timer: seconds rolls over into minutes at 60.
    /// </summary>
    float seconds,minutes;
    public bool quiting;

    // Start is called before the first frame update
    void Start()
    {
        noiseFilter = GameObject.Find("Main Camera").GetComponent<NoiseAndGrain>();
        playerScript = GameObject.Find("Main Lizard").GetComponent<Player>();
        image = GetComponent<Image>();
        image.enabled = false;
        healthText.enabled = false;
        ammoText.enabled = false;
        upgradesFoundText.enabled = false;
        controlScreen.enabled = false;
        noiseFilter.enabled = false;
        creditsScreen.enabled = false;
        statsScreen.enabled = false;
        statsScreenText.enabled = false;
        seconds = 0;
        minutes = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if(playerScript.gameCompleted) {
            // Once credits are showing, the stats screen is no longer re-enabled or rewritten.
            if(!creditsScreen.enabled) {
                noiseFilter.enabled = true;
                statsScreen.enabled = true;
                statsScreenText.enabled = true;
                // Floored values are formatted with two digits. For example, 3 minutes and 7.8
                // seconds prints "03:07".
                statsScreenText.text = "Radimus Has Flatlined Mega Corps' Leashes\n" +
                    "Now With His Fully Chipped Cyberware,\n" +
                    "He Is Ready To Take Down Claw Corp\nPermanently...\n\n" +
                    "Secret Upgrades Found: " + playerScript.upgradesFound + "/" + playerScript.totalUpgrades + "\n" +
                    "Game Time: " + string.Format("{0:00}:{1:00}", Mathf.Floor(minutes), Mathf.Floor(seconds));
            }
            // On the first press, stats are hidden and credits shown. On the second press, credits
            // are already enabled, so the game quits.
            if(Input.GetButtonDown("Pause")) {

                statsScreen.enabled = false;
                statsScreenText.enabled = false;

                if(creditsScreen.enabled) {
                    Application.Quit();
                }

                creditsScreen.enabled = true;
            }
        }

        else if(playerScript.paused) {
            if(Input.GetButtonDown("Pause")) {
                isOnPauseScreen = true;
            }

            if(Input.GetButtonDown("SwapLeft")) {
                // SwapLeft flips between the stats and controls pages.
                isOnPauseScreen = !isOnPauseScreen;
            }

            // Controls page: every stats element is hidden and only the control image and noise
            // show.
            if(!isOnPauseScreen) {
                noiseFilter.enabled = true;
                controlScreen.enabled = true;
                healthText.enabled = false;
                image.enabled = false;
                ammoText.enabled = false;
                upgradesFoundText.enabled = false;
                shootUnlocked.enabled = false;
                stickUnlocked.enabled = false;
                dashUnlocked.enabled = false;
                megaShootUnlocked.enabled = false;
            }

            if(isOnPauseScreen) {
                noiseFilter.enabled = true;
                controlScreen.enabled = false;
                image.enabled = true;
                healthText.enabled = true;
                ammoText.enabled = true;
                upgradesFoundText.enabled = true;
                shootUnlocked.enabled = true;
                stickUnlocked.enabled = true;
                dashUnlocked.enabled = true;
                megaShootUnlocked.enabled = true;

                healthText.text = "Current Health:\n" + playerScript.playerHealth + "/" + playerScript.maxPlayerHealth;
                ammoText.text = "Current Ammo:\n" + playerScript.zapperAmmo + "/" + playerScript.maxZapperAmmo;
                upgradesFoundText.text = "Upgrades Found:\n" + playerScript.upgradesFound + "/" + playerScript.totalUpgrades;
                // A label is changed only when its unlock flag is set. Otherwise it keeps its text
                // and color from the scene.
                if(playerScript.shootUnlocked) {
                    shootUnlocked.text = ("AT-15 \"Zapper\"");
                    shootUnlocked.color = Color.white;

                }

                if(playerScript.stickUnlocked) {
                    stickUnlocked.text = ("JS-13 \"GK Gloves\"");
                    stickUnlocked.color = Color.white;
                }

                if(playerScript.dashUnlocked) {
                    dashUnlocked.text = ("SB-81 \"Thrusters\"");
                    dashUnlocked.color = Color.white;

                }

                if(playerScript.megaShootUnlocked) {
                    megaShootUnlocked.text = ("SO-23 \"M-Zapper\"");
                    megaShootUnlocked.color = Color.white;

                }

            }
            if(Input.GetButtonDown("Return")) {
                // The public flag is set just before leaving for the menu scene.
                quiting = true;
                SceneManager.LoadScene("Main Menu");
            
            }
        }

        else if(!playerScript.paused) {
            // Every overlay element is hidden on each unpaused frame.
            controlScreen.enabled = false;
            noiseFilter.enabled = false;
            healthText.enabled = false;
            image.enabled = false;
            ammoText.enabled = false;
            upgradesFoundText.enabled = false;
            shootUnlocked.enabled = false;
            stickUnlocked.enabled = false;
            dashUnlocked.enabled = false;
            megaShootUnlocked.enabled = false;

            seconds += Time.deltaTime;
            // From 59.99 s, adding 0.02 gives 60.01 s. That floors to 60, so seconds resets to 0
            // and minutes rises by 1, with the 0.01 overshoot dropped.
            if(Mathf.Floor(seconds) >= 60) {
                seconds = 0;
                minutes += 1;
            }
        }
    }
}
