/*
 * A dash-collider trigger while the player is dashing plays a sound, disables the block's collider
 * and starts its break animation.
 */
using UnityEngine;

public class DestroyingBlocks : MonoBehaviour
{
    private GameObject player;
    private Player baseUnitScript;
    private AudioSource blockSound;
    private BoxCollider2D blockCollider;
    private Animator blockAnimator;
	// Use this for initialization
	void Start ()
    {
        player = GameObject.Find("Main Lizard");
        baseUnitScript = player.GetComponent<Player>();
        blockSound = GetComponent<AudioSource>();
        blockCollider = GetComponent<BoxCollider2D>();
        blockAnimator = GetComponent<Animator>();
	}

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "DashCollider")
        {
            if (baseUnitScript.isDashing == true)
            {
                BlockHit();
            }
        }
    }

    private void BlockHit()
    {
        blockSound.Play();
        // Turning the collider off stops later dash triggers from replaying the hit.
        blockCollider.enabled = false;
        blockAnimator.SetTrigger("BlockHit");
    }
   
	/// <summary>
	/// Removes the block; BlockHit does not call it.
	/// </summary>
	public void DestroyBlock ()
    {
        Destroy(gameObject);
    }
}
