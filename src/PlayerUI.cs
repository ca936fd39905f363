using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the on-screen ammo count once the mega shoot is unlocked.
/// </summary>
public class PlayerUI : MonoBehaviour
{
    GameObject player;
    Player playerScript;
    public Image onScreenAmmoIcon;
    public Text onScreenAmmoText;

    // Start is called before the first frame update
    void Start()
    {
        playerScript = GameObject.Find("Main Lizard").GetComponent<Player>();
        onScreenAmmoText.enabled = false;
        onScreenAmmoIcon.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing hides the counter again, so it stays visible once unlocked.
        if(playerScript.megaShootUnlocked) {
            onScreenAmmoIcon.enabled = true;
            onScreenAmmoText.enabled = true;
            // Appending "" turns the ammo number into text.
            onScreenAmmoText.text = playerScript.zapperAmmo + "";
        }
    }
}
