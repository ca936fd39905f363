/*
 * Drives a patrolling enemy that walks along platforms, turns at walls and ledges, and lunges when
 * a ray sees the player. Update casts the sight ray, probes the ground, wall and floor, moves
 * while allowed, tries to start an attack and counts down the attack cooldown. The Lunge coroutine
 * shares canMove, isAttacking and movementSpeed with Move, and Move cancels it when the enemy
 * turns. Zapper, mega zapper and dash hits lower health; at zero it runs the inherited Death
 * coroutine and freezes its body.
 */
using UnityEngine;
using System.Collections;

public class Lunger : BaseEnemy
{
    public float movementSpeed;
    private bool facingLeft;
    public Rigidbody2D enemyMovement;
    private float baseMovementSpeed;
    public float lungeSpeed;

    public int maxHealth;
    public int health;

    [Header("Base Variables")]
    private bool canMove = true;

    private GameObject lungerSprite;

    [Header("Ground & Wall Check Variables")]

    public Transform groundCheck;
    private bool ground;
    public float groundRaylength;
    public float wallCheckRadius;
    public Transform wallCheck;
    private bool touchingWall;
    public LayerMask whatIsWall;
    private bool onFloor;
    public Transform floorCheck;

    [Header("Player Sight Variables")]
    private int whatIsPlayer = 1 << 8;

    private bool canSeePlayer;
    public Transform playerCheck;
    public float sightRange;

    [Header("Attack Variables")]

    public int lungerDamage;
    private bool isAttacking;
    public float alertTimer;
    public float lungeTimer;
    public float maxAttackCooldown;
    private float attackCooldown;
    /// <summary>
    /// Handle kept so Move can stop a lunge when the enemy turns around.
    /// </summary>
    private Coroutine lungeRoutine;

    [Header ("Sound Variables")]

    public AudioSource lizardSounds;
    public AudioClip walkingSound;
    public AudioClip[] alertSound;
    public AudioClip[] chargingSound;
    public AudioClip hurtSound;
    public AudioClip[] deathSound;

    /// <summary>
    /// Finds the player by object name and caches child parts by name. The Sprite, SpriteHit,
    /// FeetCollider and DamageArea children must exist, or the lookups throw.
    /// </summary>
    void Awake()
    {
        dead = false;
        player = GameObject.Find("Main Lizard");
        health = maxHealth;
        baseUnitScript = player.GetComponent<Player>();
        enemyMovement = GetComponent<Rigidbody2D>();
        baseMovementSpeed = movementSpeed;
        lungerSprite = transform.FindChild("Sprite").gameObject;
        enemyAnimation = lungerSprite.GetComponent<Animator>();
        enemyRenderer = lungerSprite.GetComponent<SpriteRenderer>();
        enemySpriteHit = transform.FindChild("SpriteHit").gameObject;
        enemyAnimationHit = enemySpriteHit.GetComponent<Animator>();
        enemyRendererHit = enemySpriteHit.GetComponent<SpriteRenderer>();
        enemyRendererHit.enabled = false;
        feetCollider = transform.FindChild("FeetCollider").GetComponent<CircleCollider2D>();
        enemyCollision = GetComponent<BoxCollider2D>();
        enemyDamageCollider = transform.FindChild("DamageArea").GetComponent<BoxCollider2D>();
    }

    void Update()
    {
        if (dead == false)
        {
            // The ray points the way the enemy walks: with facingLeft true it moves toward +x, so
            // it looks toward +x.
            if (facingLeft)
            {
                canSeePlayer = Physics2D.Raycast(playerCheck.transform.position, Vector2.right, sightRange, whatIsPlayer);
            }
            else
            {
                canSeePlayer = Physics2D.Raycast(playerCheck.transform.position, -Vector2.right, sightRange, whatIsPlayer);
            }

            // No layer mask is used here, so any collider below within groundRaylength counts as
            // ground. onFloor reuses wallCheckRadius and whatIsWall, so a floorCheck that overlaps
            // nothing on those layers reads as a ledge.
            ground = Physics2D.Raycast(groundCheck.transform.position, -Vector2.up, groundRaylength);
            touchingWall = Physics2D.OverlapCircle(wallCheck.position, wallCheckRadius, whatIsWall);
            onFloor = Physics2D.OverlapCircle(floorCheck.position, wallCheckRadius, whatIsWall);
            if (canMove)
                Move();
            Attack();
            attackCooldown -= Time.deltaTime;
        }
    }

    protected void Move()
    {
        // Off the ground no velocity is set, so the body keeps whatever velocity the physics gives
        // it.
        if (ground)
        {

            // Turning also ends any lunge. This code runs only while canMove is true, so a lunge
            // can only be cancelled in its charge phase, when canMove is already back on.
            if (touchingWall == true || onFloor == false)
            {
                facingLeft = !facingLeft;
                movementSpeed = baseMovementSpeed;
                isAttacking = false;
                enemyAnimation.SetBool("Alert", false);
                enemyAnimation.SetBool("Charging", false);
                enemyAnimationHit.SetBool("Alert", false);
                enemyAnimationHit.SetBool("Charging", false);
                if (lungeRoutine != null)
                {
                    StopCoroutine(lungeRoutine);
                    lungeRoutine = null;
                }
            }

            // With movementSpeed 2, facingLeft true gives velocity (2, vy) and scale x of -1, and
            // false gives (-2, vy). Vertical speed is kept so gravity still acts.
            if (facingLeft)
            {
                transform.localScale = new Vector3(-1f, 1f, 1f);
                enemyMovement.velocity = new Vector2(movementSpeed, enemyMovement.velocity.y);
            }
            else
            {
                transform.localScale = new Vector3(1f, 1f, 1f);
                enemyMovement.velocity = new Vector2(-movementSpeed, enemyMovement.velocity.y);
            }
        }
    }

    protected void Attack()
    {
        if (canSeePlayer && !isAttacking && attackCooldown <= 0)
        {
            lungeRoutine = StartCoroutine(Lunge());
        }
    }

    /// <summary>
    /// Runs in two phases: for alertTimer seconds Update skips Move, then for lungeTimer seconds
    /// Move runs at lungeSpeed. The cooldown starts at the beginning, so with maxAttackCooldown 3,
    /// alertTimer 0.5 and lungeTimer 1, the next lunge can start 1.5 seconds after the charge ends.
    /// </summary>
    IEnumerator Lunge()
    {
        attackCooldown = maxAttackCooldown;

        lizardSounds.clip = alertSound[Random.Range(0, alertSound.Length)];

        lizardSounds.Play();
        enemyAnimation.SetBool("Alert", true);
        enemyAnimationHit.SetBool("Alert", true);
        isAttacking = true;
        canMove = false;
        yield return new WaitForSeconds(alertTimer);
        lizardSounds.clip = chargingSound[Random.Range(0, chargingSound.Length)];
        lizardSounds.Play();
        enemyAnimation.SetBool("Alert", false);
        enemyAnimation.SetBool("Charging", true);
        enemyAnimationHit.SetBool("Alert", false);
        enemyAnimationHit.SetBool("Charging", true);
        canMove = true;
        movementSpeed = lungeSpeed;
        yield return new WaitForSeconds(lungeTimer);
        isAttacking = false;
        movementSpeed = baseMovementSpeed;
        enemyAnimation.SetBool("Charging", false);
        enemyAnimationHit.SetBool("Charging", false);
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        if (c.tag == "MegaZapperBullet")
        {
           
            Destroy(c.gameObject);
            health = health - baseUnitScript.megaZapperDamage;
            lizardSounds.PlayOneShot(hurtSound);
            if (health > 0)
            {
                StartCoroutine(Shot());
            }
        }
        else if (c.tag == "ZapperBullet")
        {
            
                Destroy(c.gameObject);
                health = health - baseUnitScript.zapperDamage;
                lizardSounds.PlayOneShot(hurtSound);
                if (health > 0)
                {
                    StartCoroutine(Shot());
                }
            }
        else if (c.gameObject.tag == "Player" && baseUnitScript.isDashing == true)
        {
            health = health - baseUnitScript.dashDamage;
        }
        // Death sets dead before its first wait, so this check stops a second hit in the same
        // frame from running it again.
        if (health <= 0 && !dead)
        {
            lizardSounds.clip = deathSound[Random.Range(0, deathSound.Length)];
            lizardSounds.Play();
            StartCoroutine(Death());
            feetCollider.enabled = false;
            // Zero velocity and gravity keep the body in place for the deathTimer seconds before
            // Death destroys it.
            enemyMovement.velocity = new Vector2(0, 0);
            enemyMovement.gravityScale = 0;
            enemyDamageCollider.enabled = false;
        }


    }
}
