/*
 * Shows, in this object's Image, a sprite for the player's current power, picked each frame from
 * Player.powerVariable. A progress counter changes which Shoot and Stick sprites appear. Shoot,
 * then Stick, then Dash each raise it one step the first time they are equipped in that order.
 * Player is found by name once in Start, so Update needs that object in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class AbilitySwapUI : MonoBehaviour {
    public Sprite noneEquipped, shootEquipped, stickEquipped, dashEquipped, shootEquippedSolo, shootEquippedBeforeMax, stickEquippedBeforeMax;
    Player playerScript;
    GameObject player;
    Image image;
    /// <summary>
    /// Progress counter from 0 to 3. It only moves up, one step at a time, and only when the next
    /// power in the order Shoot, Stick, Dash is equipped.
    /// </summary>
    int maxPower;
    // Start is called before the first frame update
    void Start() {
        image = GetComponent<Image>();
        player = GameObject.Find("Main Lizard");
        playerScript = player.GetComponent<Player>();
        maxPower = 0;
    }

    // Update is called once per frame
    void Update() {
        if(playerScript.powerVariable == PowerType.None) {
            image.sprite = noneEquipped;
        }
        if(playerScript.powerVariable == PowerType.Shoot) {
            // On the first frame with Shoot equipped, 0 becomes 1, so the next check picks
            // shootEquippedSolo in that same frame.
            if(maxPower == 0) {
                maxPower = 1;
            }
            if(maxPower == 1) {
                image.sprite = shootEquippedSolo;
            }
            if(maxPower == 2) {
                image.sprite = shootEquippedBeforeMax;
            }else if(maxPower == 3) {
                image.sprite = shootEquipped;
            }
        }
        if(playerScript.powerVariable == PowerType.Stick) {
            // Stick raises the counter only from 1. At 0 it stays unchanged and no Stick sprite is
            // set.
            if(maxPower == 1) {
                maxPower = 2;
            }
            if(maxPower == 2) {
                image.sprite = stickEquippedBeforeMax;
            }else if(maxPower == 3) {
                image.sprite = stickEquipped;
            }
        }
       
        if(playerScript.powerVariable == PowerType.Dash) {
            if(maxPower == 2) {
                maxPower = 3;
            }
            image.sprite = dashEquipped;
        }

    }
}
