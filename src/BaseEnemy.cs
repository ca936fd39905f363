/*
 * Holds enemy behaviour shared by subclasses, whose Awake must assign the player, the player
 * script, animators, renderers and colliders this code uses. Shot shows the hit sprite for
 * HitTimer seconds. Death rolls a random number of pickups, flags the enemy dead, plays its death
 * animation, turns off its colliders and destroys it after deathTimer.
 */
using UnityEngine;
using System.Collections;

public class BaseEnemy : MonoBehaviour {

    public float healthPickupChance;
    public GameObject healthPickup;
    public GameObject ammoPickup;
    protected BoxCollider2D enemyCollision;
    protected CircleCollider2D feetCollider;
    protected Animator enemyAnimation;
    protected SpriteRenderer enemyRenderer;
    protected GameObject enemySpriteHit;
    protected Animator enemyAnimationHit;
    protected SpriteRenderer enemyRendererHit;
    protected GameObject player;
    protected Player baseUnitScript;
    public int pickupMinValue;
    public int pickupMaxValue;
    protected int spawnAmount;
    public float HitTimer;
    public BoxCollider2D enemyDamageCollider;
    public bool dead;
    public float deathTimer;
    public void SpawnPickup()
    {
        GameObject pickupToSpawn;

        // Random.value lies between 0 and 1, so a chance of 0.25 picks health about a quarter of
        // the time.
        if (Random.value <= healthPickupChance)
        {
            pickupToSpawn = healthPickup;
        }
        else
        {
            pickupToSpawn = ammoPickup;
        }
        // && binds tighter than ||, so a health pickup always spawns, an ammo pickup spawns only
        // once megaShootUnlocked is set, and otherwise this roll yields nothing.
        if (baseUnitScript.megaShootUnlocked == true && pickupToSpawn == ammoPickup || pickupToSpawn == healthPickup)
        {
            GameObject _go = Instantiate(pickupToSpawn, transform.position, transform.rotation);
            // Integer Range excludes its upper bound, giving 45 to 134 degrees. At 90 the pickup
            // is pushed straight up with force (0, 100); the prefab needs a Rigidbody2D.
            float _angle = Random.Range(-45, 45) + 90;
            float _angleRad = Mathf.Deg2Rad * _angle;
            float x = Mathf.Cos(_angleRad);

            float y = Mathf.Sin(_angleRad);
            _go.GetComponent<Rigidbody2D>().AddForce(new Vector2(x, y) * 100);
        }
    }

    public IEnumerator Shot()
    {
        enemyRenderer.enabled = false;
        enemyRendererHit.enabled = true;
        if (enemyDamageCollider != null) {
            enemyDamageCollider.enabled = false;
        }
        yield return new WaitForSeconds(HitTimer);
        if (enemyDamageCollider != null)
        {
            enemyDamageCollider.enabled = true;
        }
        enemyRenderer.enabled = true;
        enemyRendererHit.enabled = false;
    }

    public IEnumerator Death()
    {
        // Integer Range excludes the maximum, so min 1 and max 4 yield 1 to 3 pickups.
        spawnAmount = Random.Range(pickupMinValue, pickupMaxValue);

        while (spawnAmount > 0)
        {
           spawnAmount -= 1;
           SpawnPickup();
        }
        dead = true;
        enemyAnimation.SetBool("Death", true);
        if (enemyCollision != null)
        {
            enemyCollision.enabled = false;
        }
        if (feetCollider != null)
        {
            feetCollider.enabled = false;
        }
        yield return new WaitForSeconds(deathTimer);
    
        Destroy(gameObject);
    }
}
