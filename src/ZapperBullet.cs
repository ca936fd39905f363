/*
 * Moves a player bullet in the direction the player faced when it spawned. It is removed after the
 * player's zapperTravelTime seconds or on any trigger except SecretCollider, and Start picks which
 * end effect BaseBullet spawns.
 */
using UnityEngine;

public class ZapperBullet : BaseBullet {

    public GameObject bulletEnd;
    public GameObject bigBulletEnd;
    public bool bulletType;
    private bool direction = true;
    void Start ()
    {
        pauseScreenScript = GameObject.Find("Pause Screen").GetComponent<PauseScreen>();
        Player playerScript = GameObject.Find("Main Lizard").GetComponent<Player>();
        Destroy(gameObject, playerScript.zapperTravelTime);
        // Direction is fixed in Start, so turning later does not redirect the bullet. A negative x
        // scale mirrors the sprite.
        if (playerScript.facingRight == false)
        {
            transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
            direction = false;
        }
        if (bulletType == true)
        {
            bulletEndType = bulletEnd;
        }
        else
        {
            bulletEndType = bigBulletEnd;
        }

    }

    void FixedUpdate() {
        if (direction == true)
        {
            transform.Translate(transform.right * bulletSpeed, Space.Self);
        }
        else
        {
            transform.Translate(-transform.right * bulletSpeed, Space.Self);
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
        {
            // Secret areas let bullets pass through.
            if (coll.gameObject.tag != "SecretCollider")
            {
                Destroy(gameObject);
            }
        }
}
