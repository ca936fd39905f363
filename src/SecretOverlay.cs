/*
 * Hides an overlay sprite, and any upgrade sprite on a child Pickupable, until an object tagged
 * SecretCollider enters the trigger. Both are hidden again when that object leaves.
 */
using UnityEngine;

public class SecretOverlay : MonoBehaviour
{
    private SpriteRenderer overlay;
    private GameObject upgradeObject;
    private SpriteRenderer upgrade;
    public bool isEmpty;

    // Use this for initialization
    void Start()
    {
        // When isEmpty is false, a Pickupable must exist on this object or a child, or the
        // .gameObject access throws.
        if (isEmpty == false)
        {
            upgradeObject = GetComponentInChildren<Pickupable>().gameObject;

        }
        overlay = GetComponent<SpriteRenderer>();
        overlay.enabled = false;
        if (upgradeObject != null)
        {
            upgrade = upgradeObject.GetComponent<SpriteRenderer>();
            upgrade.enabled = false;

        }
    }

    void Update()
    {

    }

    public void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "SecretCollider")
        {
            // Stays null for empty secrets, so only the overlay is toggled.
            if (upgrade != null)
            {
                upgrade.enabled = true;

            }
            overlay.enabled = true;
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "SecretCollider")
        {
            if (upgrade != null)
            {
                upgrade.enabled = false;
            }
            overlay.enabled = false;
        }
    }
}
