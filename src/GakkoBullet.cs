/*
 * Moves an enemy bullet along its right axis every physics step. It is destroyed after bulletRange
 * seconds or when it hits one of the listed solid or pickup tags, and BaseBullet then spawns
 * gakkoBulletEnd.
 */
using UnityEngine;

public class GakkoBullet : BaseBullet {

    public float bulletRange;
    public Gakko myGakko;
    public GameObject gakkoBulletEnd;
    void Start ()
    {
        pauseScreenScript = GameObject.Find("Pause Screen").GetComponent<PauseScreen>();
        Destroy(gameObject, bulletRange);
        bulletEndType = gakkoBulletEnd;
    }

    void FixedUpdate()
    {
        // bulletSpeed is in world units per fixed step, not per second.
        transform.Translate(transform.right * bulletSpeed, Space.World);
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "tile" || coll.gameObject.tag == "MegaZapperBullet" || coll.gameObject.tag == "MaxAmmo+" || coll.gameObject.tag == "MaxHealth+" || coll.gameObject.tag == "PainBlock" || coll.gameObject.tag == "Button" || coll.gameObject.tag == "Door" || coll.gameObject.tag == "SecretCollider")
        {
            Destroy(gameObject);
        }
    }
}
