/*
 * Drives a stationary shooting enemy whose standing, wall and edge flags pick the spawn point and
 * animation for each shot. Each frame while alive it may turn to face the player, tries to fire,
 * counts down the cooldown and mirrors itself by rotating 180 degrees about Y. Shots alternate
 * between two patterns through attackMode, and each bullet gets a back reference to this enemy.
 * Zapper hits, mega zapper hits and player dashes lower health; at zero it plays a death sound and
 * runs the inherited Death coroutine.
 */
using UnityEngine;

public class Gakko : BaseEnemy {
    
    public GameObject GakkoBullet;
    public GameObject gakkoSprite;
    public float cooldownTime;
    public float coolDownMaxvalue;
    /// <summary>
    /// Toggled after every shot. It starts false, so the first shot uses the angled pattern.
    /// </summary>
    private bool attackMode;
    public bool isStandingGakko;
    public bool isWallGakko;
    public bool isEdgeGakko;
    public Transform horizontalShot;
    public Transform angledUpShot;
    public Transform angledDownShot;
    public Transform verticalShot;
    public bool facingRight;
    public int gakkoDamage;
    public int Maxhealth;
    public int health;
    /// <summary>
    /// Cleared when a shot fires and set again by UpdateCoolDown once cooldownTime drops below
    /// zero.
    /// </summary>
    private bool canFire = true;

    public AudioSource gakkoSounds;
    public AudioClip[] shootSound;
    public AudioClip[] hurtSound;
    public AudioClip[] deathSound;

    /// <summary>
    /// Looks up the player by object name and caches the Sprite and SpriteHit children. The hit
    /// sprite starts hidden so Shot can swap it in.
    /// </summary>
    void Awake () {
        player = GameObject.Find("Main Lizard");
        health = Maxhealth;
        baseUnitScript = player.GetComponent<Player>();
        gakkoSprite = transform.FindChild("Sprite").gameObject;
        enemyAnimation = gakkoSprite.GetComponent<Animator>();
        enemyRenderer = gakkoSprite.GetComponent<SpriteRenderer>();
        enemySpriteHit = transform.FindChild("SpriteHit").gameObject;
        enemyAnimationHit = enemySpriteHit.GetComponent<Animator>();
        enemyRendererHit = enemySpriteHit.GetComponent<SpriteRenderer>();
        enemyRendererHit.enabled = false;
        enemyCollision = GetComponent<BoxCollider2D>();

    }
	
    void Update () {
        if (dead == false)
        {
            if (isStandingGakko == true)
            {
                // A player at the same x counts as being to the right.
                float direction = baseUnitScript.transform.position.x - transform.position.x;
                if (direction >= 0)
                {
                    facingRight = true;
                }
                else
                {
                    facingRight = false;
                }

            }
            Attack();
            UpdateCoolDown();
            // Rotating instead of scaling also turns the child shot transforms, so bullets spawned
            // from them head in the mirrored direction.
            if (facingRight == false)
            {
                transform.localEulerAngles = new Vector3(0, 180, 0);
            }
            else
            {
                transform.localEulerAngles = new Vector3(0, 0, 0);
            }

        }
     
    }

    /// <summary>
    /// With the mode true, a standing Gakko fires horizontally with SideShot, a wall Gakko fires
    /// from the horizontal point with UpShot, and an edge Gakko fires vertically. With the mode
    /// false, a standing Gakko fires angled up, and wall and edge Gakkos fire angled down. A Gakko
    /// with no flag set still plays the sound and flips the mode without firing a bullet.
    /// </summary>
    private void Attack()
    {   
        if (canFire)
        {
            if (attackMode == true )
            {
                if (isStandingGakko == true || isWallGakko == true)
                {
                    if (isWallGakko == true)
                    {
                        enemyAnimation.SetTrigger("UpShot");
                        enemyAnimationHit.SetTrigger("UpShot");
                    }
                    else
                    {    
                    enemyAnimation.SetTrigger("SideShot");
                    enemyAnimationHit.SetTrigger("SideShot");
                    }
                    CreateBullet(horizontalShot);
                }
                else if (isEdgeGakko == true)
                {
                    CreateBullet(verticalShot);
                    enemyAnimation.SetTrigger("VerticalShot");
                    enemyAnimationHit.SetTrigger("VerticalShot");
                }
            }
            if (attackMode == false)
            {
                if (isStandingGakko == true)
                {
                    enemyAnimation.SetTrigger("UpShot");
                    enemyAnimationHit.SetTrigger("UpShot");
                    CreateBullet(angledUpShot);
                }
                else if (isWallGakko == true || isEdgeGakko == true)
                {
                    if (isWallGakko == true)
                    {
                        enemyAnimation.SetTrigger("DownShot");
                        enemyAnimationHit.SetTrigger("DownShot");
                    }
                    else
                    {
                        enemyAnimation.SetTrigger("EdgeShot");
                        enemyAnimationHit.SetTrigger("EdgeShot");
                    }
                    CreateBullet(angledDownShot);
                }
            }
            gakkoSounds.clip = shootSound[Random.Range(0, shootSound.Length)];
            gakkoSounds.Play();
            canFire = false;
            attackMode = !attackMode;
            // Reset here as well as in CreateBullet, so the wait also applies to a Gakko that
            // fired nothing.
            cooldownTime = coolDownMaxvalue;
        }
    }

    private void CreateBullet(Transform spawnPoint)
    {
        GameObject _go = Instantiate(GakkoBullet, spawnPoint.position, spawnPoint.rotation);
        // Set right after Instantiate, before the bullet's own Start runs.
        _go.GetComponent<GakkoBullet>().myGakko = this;
        cooldownTime = coolDownMaxvalue;
    }

    private void UpdateCoolDown()
    {
        // Runs after Attack in the same Update. With a cooldown of 1.5 seconds, the next shot
        // fires on the first frame after the value goes negative, about 1.5 seconds later.
        cooldownTime -= Time.deltaTime;
        if (cooldownTime < 0)
        {
            canFire = true;
        }
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "MegaZapperBullet")
        {
            Destroy(coll.gameObject);
            // Destroying the bullet runs its OnDestroy, which spawns its end effect.
            health = health - baseUnitScript.megaZapperDamage;
            gakkoSounds.clip = hurtSound[Random.Range(0, hurtSound.Length)];
            gakkoSounds.Play();
            if (health > 0)
            {
                StartCoroutine(Shot());
            }
        }
        else if (coll.gameObject.tag == "ZapperBullet")
        {
            Destroy(coll.gameObject);
            health = health - baseUnitScript.zapperDamage;
            gakkoSounds.clip = hurtSound[Random.Range(0, hurtSound.Length)];
            gakkoSounds.Play();
            if (health > 0)
            {
                StartCoroutine(Shot());
            }
        }
        else if (coll.gameObject.tag == "Player" && baseUnitScript.isDashing == true)
        {
            // A dash lowers health without the hit flash.
            health = health - baseUnitScript.dashDamage;

        }
        // Checked after any trigger; the dead flag keeps a hit after death from restarting Death.
        if (health <= 0 && !dead)
        {
            gakkoSounds.clip = deathSound[Random.Range(0, deathSound.Length)];
            gakkoSounds.Play();
            dead = true;
            StartCoroutine(Death());
        }
    }
}
