/*
 * Drives a 2D platformer character. Each frame, Update casts rays for ground and wall contact,
 * reads input through Inputs and Move, and ticks the shot and ground-dash cooldowns, while
 * FixedUpdate moves the body during a dash. The active power is the entry of unlockedPowers at
 * currentPowerIndex, and it picks both the visible sprite and what the Action button does. The
 * dash, wall jump, knockback and death coroutines clear the canMove, canAct and canBeHurt flags on
 * entry and set them back after a wait. Trigger contacts apply damage, pickups, upgrades and
 * unlocks, and Respawn resets stats and moves the player to the stored spawn point.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class Player : MonoBehaviour
{
    //Player movement variables
    [Header("Base Movement Variables")]
    protected Rigidbody2D playerMovement;
    /// <summary>
    /// Gravity captured in Start; every place that zeroes gravity (wall stick, dash) restores it to
    /// this value.
    /// </summary>
    private float baseGravityScale;
    public int movementSpeed;
    public float jumpHeight;
    public float wallJumpForce;
    protected float horizontal;
    private bool canMove = true;
    private bool canAct = true;
    /// <summary>
    /// Seconds after a wall jump before another wall jump is allowed; WallJump waits this first,
    /// then the rest of wallJumpTime, so wallJumpTime is the total length including this part.
    /// </summary>
    private float wallJumpRecharge = 0.1f; //0.1
    public bool facingRight;
    public bool canBeHurt = true;

    //Base Shooting Variables
    public Transform playerPos;
    public Transform zapperBarrel;
    public Rigidbody2D zapperBullet;
    public Rigidbody2D bigZapperBullet;
    public GameObject[] ModeSprites;
    Animator[] modeAnimations;
    private float chargeup;
    /// <summary>
    /// Cleared by a normal shot and set again by UpdateCoolDown once cooldownTime drops below zero.
    /// </summary>
    private bool canFire;
    /// <summary>
    /// Set while airborne so the landing sound plays once, on the first grounded frame.
    /// </summary>
    private bool canLand;

    //Dash Variables
    [Header("Dash Variables")]
    GameObject dashCollider;
    public int dashDamage;
    private bool canDash = true;
    /// <summary>
    /// Cleared by every dash and set again in Update when groundDashCooldown reaches zero; it also
    /// gates re-arming canDash on landing.
    /// </summary>
    private bool canGroundDash = true;
    public bool isDashing;
    public float dashTime;
    public float dashSpeed;
    public float groundDashSpeed;
    public float groundDashMaxCooldown;
    private float groundDashCooldown;
    public float groundDashTime;

    //Knockback Variables
    [Header("Knockback Variables")]
    bool isInKnockback;
    public float knockBackTimer;
    public float knockBackAmount;
    
    //Wall Jump Variables
    [Header("Wall Jump Variables")]
    //WallCheck Object & Raycasts
    public LayerMask whatIsWall;
    public GameObject wallCheckTop;
    public GameObject wallCheckBottom;
    private bool onWallTop;
    private bool onWallBottom;
    public bool onWallCheck;
    public float wallJumpTime;
    /// <summary>
    /// Handle of the running WallJump coroutine, kept so a new wall jump can stop it.
    /// </summary>
    private Coroutine wallJumpRoutine;

    //WallJump Variables
    public bool canWallStick;
    /// <summary>
    /// Counts down while sticking; reset to wallStickMaxTime on ground contact, on wall jump and on
    /// respawn.
    /// </summary>
    private float wallStickTime;
    public float wallStickMaxTime;
    private bool wallJumpRecharging;
    /// <summary>
    /// True when the downward ray of length wallJumpRayL from the middle ground check hits, which
    /// blocks wall stick and wall jump near the floor.
    /// </summary>
    private bool wallJumpRay;
    public float wallJumpRayL;

    //Ground & Wall Variables
    [Header("Ground & Wall Variables")]
    //GroundCheck variables
    public bool onGround;
    public GameObject groundCheckLeft;
    public GameObject groundCheckRight;
    public GameObject groundCheckMiddle;
    private bool groundRight;
    private bool groundLeft;
    private bool groundMiddle;
    public float groundRayLength;

    //WallCheck Variables
    public float wallRayLength;
    private bool sticking;
    public float wallPushBack;

    //Player Health Variables
    [Header("Player Health Variables")]
    public int maxPlayerHealth;
    public int playerHealth;

    //Shooting Variables
    [Header("Shoot Variables")]
    public int megaZapperDamage;
    public int zapperDamage;
    public int zapperAmmo;
    public int maxZapperAmmo;
    public float zapperTravelTime;
    public float cooldownTime;
    public float coolDownMaxvalue;
    bool chargeStart;

    //Base Damage Variables
    public int gakkoTouchDamage;
    public int gakkoBulletDamage;
    public int painBlockDamage;

    //Power up variables
    [Header("PowerUp Variables")]
    public int zapperAmmoUpgradeAmount;
    public int healthUpgradeAmount;
    public int zapperAmmoRestoreAmount;
    public int healthRestoreAmount;
    /// <summary>
    /// Filled in Start and used there only to count totalUpgrades.
    /// </summary>
    public static Pickupable[] pickups;
    public int upgradesFound;
    public int totalUpgrades;
    
    //Ability Unlock Variables
    [Header("Ability Unlock Variables")]
    public bool megaShootUnlocked;
    public bool shootUnlocked;
    public bool dashUnlocked;
    public bool stickUnlocked;

    //Layer Masks
    public LayerMask playerLayer;
    public LayerMask enemyLayer;

    //Death Variables
    public int deathTimer;
    public bool dead;

    //Enemy Scripts
    GameObject enemy;
    Lunger lungerScript;
    Gakko gakkoScript;

    //Player Sound Effects
    [Header("Player Sound Effects")]
    public AudioSource baseSounds;
    public AudioSource specialSounds;
    public AudioSource chargeSounds;
    public AudioClip playerFootsteps;
    public AudioClip playerZapperShot;
    public AudioClip playerMegaZapperShot;
    public AudioClip playerDash;
    public AudioClip playerJump;
    public AudioClip playerPowerSwap;
    public AudioClip playerHit;
    public AudioClip playerDeath;
    public AudioClip playerHealthPickup;
    public AudioClip playerAmmoPickup;
    public AudioClip playerPowerPickup;
    public AudioClip playerRespawn;
    public AudioClip playerLanding;
    public AudioClip playerMegaZapperCharge;
    public AudioClip playerPause;
    public AudioClip wallStick;
    public AudioClip noAmmoTick;
    public AudioClip rechargeStation;
    public AudioClip rechargeStationEnd;
    public AudioClip menuClick;
    public AudioClip majorUpgrades;

    //RechargeStation
    float rechargeCooldown;
    public float rechargeMaxCooldown;
    Animator tempRechargeStation;

    //Run End
    public bool gameCompleted;

    //UpgradeText
    public GameObject healthText;
    public GameObject ammoText;

    //Power Variable
    public int currentPowerIndex;
    /// <summary>
    /// Unlock handlers append to this list, so its order is the order SwapLeft and SwapRight cycle
    /// through.
    /// </summary>
    public List<PowerType> unlockedPowers;
    public PowerType powerVariable
    {
        get
        {
            // With no powers unlocked the getter returns None instead of indexing an empty list.
            if (unlockedPowers.Count == 0)
            {
                return PowerType.None;
            }
            else
            {
                return unlockedPowers[currentPowerIndex];
            }
        }
    }

    //PauseMenu
    public bool paused;

    //Start
    private void Start()
    {
        // Counts every Pickupable present when the scene starts; the loop gives the same number as
        // pickups.Length.
        pickups = FindObjectsOfType<Pickupable>();
        foreach (Pickupable pickup in pickups)
        {
            totalUpgrades++;
        }

        // Built parallel to ModeSprites, so animator i belongs to sprite i.
        modeAnimations = new Animator[ModeSprites.Length];
        for (int i = 0; i < modeAnimations.Length; i++)
        {
            modeAnimations[i] = ModeSprites[i].GetComponent<Animator>();
        }

        // Found by name before it is deactivated below, since GameObject.Find does not return
        // inactive objects.
        dashCollider = GameObject.Find("DashCollider");
        playerMovement = GetComponent<Rigidbody2D>();
        baseGravityScale = playerMovement.gravityScale;
        groundCheckRight = GameObject.Find("groundCheckRight");
        groundCheckLeft = GameObject.Find("groundCheckLeft");
        // Footstep cadence of 0.34 s; Footsteps itself decides whether a step is audible.
        InvokeRepeating("Footsteps", 0, 0.34f);
        paused = false;

        // Cleared so that Respawn takes the starting spawn point and writes its coordinates into
        // PlayerPrefs.
        CheckPoint.reachedFirstCheckpoint = false;
        dashCollider.SetActive(false);
        Respawn();
    }

    private void Update()
    {
        //Dev Tool
        DevComands();

        //EndGame
        if (gameCompleted)
        {
            // Completing the game locks input and pauses, which freezes timeScale on the next
            // line.
            canAct = false;
            canMove = false;
            paused = true;
        }

        //freeze timeScale if paused
        Time.timeScale = paused ? 0 : 1;

        //Swaps Sprites depending on power Index
        SpriteSwap();

        //Checks health and ammo
        HealthCheck();

        //ticks down Zapper cooldown if can't fire
        if (!canFire)
        {
            // Counts down in scaled time, so paused frames leave the cooldown where it is.
            UpdateCoolDown();
        }

        //Is the player sticking or not?
        if (onWallCheck && !onGround && powerVariable == PowerType.Stick && canWallStick && !wallJumpRay)
        {
            // The Stick sprite's animator, under the ModeSprites ordering that SpriteSwap relies
            // on.
            modeAnimations[(int)PowerType.Stick].SetBool("Sticking", true);
        }
        else
        {
            modeAnimations[(int)PowerType.Stick].SetBool("Sticking", false);
        }

        //bool values for raycast checks
        var direction = facingRight ? 1 : -1;
        // Both wall rays point in the facing direction and both must hit for onWallCheck; the
        // ground rays use the same whatIsWall mask.
        onWallTop = Physics2D.Raycast(wallCheckTop.transform.position, Vector2.right * direction, wallRayLength, whatIsWall);
        onWallBottom = Physics2D.Raycast(wallCheckBottom.transform.position, Vector2.right * direction, wallRayLength, whatIsWall);
        // Three downward rays; any one hit counts as ground, so the player stays grounded with one
        // foot over an edge.
        groundMiddle = Physics2D.Raycast(groundCheckMiddle.transform.position, -Vector2.up, groundRayLength, whatIsWall);
        groundLeft = Physics2D.Raycast(groundCheckLeft.transform.position, -Vector2.up, groundRayLength, whatIsWall);
        groundRight = Physics2D.Raycast(groundCheckRight.transform.position, -Vector2.up, groundRayLength, whatIsWall);
        wallJumpRay = Physics2D.Raycast(groundCheckMiddle.transform.position, -Vector2.up, wallJumpRayL, whatIsWall);

        //Ground Check & Dash Usage Check
        if (onGround)
        {
            // The grounded block still sees last frame's onGround. After a jump the feet rays can
            // hit for a frame longer, so the Jump trigger is only cleared once vertical velocity
            // is exactly zero, keeping a fresh jump animation alive.
            if (playerMovement.velocity.y == 0)
            {
                foreach (Animator anim in modeAnimations)
                {
                    anim.ResetTrigger("Jump");
                }
            }
            foreach (Animator anim in modeAnimations)
            {
                anim.SetBool("Landing", false);
            }
            canAct = true;
            // Landing restores gravity, undoing the zero gravity of a wall stick.
            playerMovement.gravityScale = baseGravityScale;
        }

        // Touching ground refills the wall stick timer.
        if (groundMiddle || groundLeft || groundRight)
        {
            canWallStick = true;
            wallStickTime = wallStickMaxTime;
            // While dashing, ground contact is ignored: onGround stays false and canDash is
            // cleared, so touching ground mid-dash cannot re-arm a dash.
            if (!isDashing)
            {
                onGround = true;
                // The air dash is re-armed on landing only after the ground-dash cooldown has
                // ended.
                if (canGroundDash)
                {
                    canDash = true;
                }
            }
            else
            {
                canDash = false;
                onGround = false;
            }

            if (onGround)
            {
                if (canLand)
                {
                    baseSounds.PlayOneShot(playerLanding,0.1f);
                }
                canLand = false;
            }
            
        }
        else
        {
            onGround = false;
            canLand = true;
        }

        //Layers
        Layers();

        //Stick to wall check
        onWallCheck = onWallBottom && onWallTop;
        // Gravity comes back whenever the player is off the wall and not dashing, so sliding off a
        // wall ends the stick.
        if (!onWallCheck && !isDashing)
        {
            playerMovement.gravityScale = baseGravityScale;
        }

        //Lots of other methods if player is alive
        if (!dead)
        {
            Inputs();
            
            //Moving
            if (canMove)
            {
                Move();
            }

            //Charge up sounds
            if (Input.GetButton("Action") && powerVariable == PowerType.Shoot && megaShootUnlocked)
            {
                // chargeStart is set on the Action press, so the charge sound plays once per press
                // while chargeup keeps counting; Inputs reads chargeup on release.
                if (chargeStart && zapperAmmo > 0)
                {
                    chargeSounds.PlayOneShot(playerMegaZapperCharge);
                }
                chargeStart = false;
                chargeup += Time.deltaTime;
            }
        }
        else
        {
            //Player can't move when dead
            playerMovement.velocity = new Vector2(0, playerMovement.velocity.y);
        }
        //Starts ground dash cool down
        groundDashCooldown -= Time.deltaTime;
        // Ticks every frame, even while dead; while paused deltaTime is zero, so it holds.
        if (groundDashCooldown <= 0)
        {
            canGroundDash = true;
        }
    }

    //Fixed Update
    private void FixedUpdate()
    {
        //Dash
        DashCheck();
    }

    //Moves the player horizontally
    protected void Move()
    {
        // Smoothed axis value in the range -1 to 1.
        horizontal = Input.GetAxis("Horizontal");
        HorizontalMovement(horizontal);
        
        // Facing only changes while gravity is on, so it stays fixed while stuck to a wall or
        // dashing, both of which zero gravity.
        if (playerMovement.gravityScale != 0)
        {
            if (horizontal < 0)
            {
                facingRight = false;
            }
            if (horizontal > 0)
            {
                facingRight = true;
            }
            Flip();
        }
    }

    //Makes the player move horizontally
    protected void HorizontalMovement(float horizontal)
    {
        //Checks if player is falling
        if (playerMovement.velocity.y < 0)
        {
            // Landing is set whenever the player falls and cleared in Update while grounded.
            foreach (Animator anim in modeAnimations)
            {
                anim.SetBool("Landing", true);
            }
        }

        //If player is on a wall and wallstick is on sets vertical velocity to 0
        //Otherwise moves the player horizontally
        if (onWallCheck && !onGround && powerVariable == PowerType.Stick && canWallStick && !wallJumpRay)
        {
            // The sound plays once per stick, since wallStickTime equals the maximum only before
            // its first decrement: with a maximum of 1.0, one 0.016 s frame leaves 0.984.
            if (wallStickTime == wallStickMaxTime)
            {
                baseSounds.PlayOneShot(wallStick);
            }
            // Zeroing vertical velocity and gravity holds the player on the wall. Once
            // wallStickTime goes below zero, gravity returns and canWallStick stays false until
            // ground contact or the end of WallJump.
            GetComponent<Rigidbody2D>().velocity = new Vector2(playerMovement.velocity.x, 0);
            playerMovement.gravityScale = 0;
            wallStickTime -= Time.deltaTime;
            if (wallStickTime < 0)
            {
                playerMovement.gravityScale = baseGravityScale;
                canWallStick = false;
            }
        }
        //Moving Code
        else if (canMove && playerMovement.gravityScale != 0)
        {
            // The gravity check keeps input from overwriting velocity while stuck or dashing.
            GetComponent<Rigidbody2D>().velocity = new Vector2(horizontal * movementSpeed, playerMovement.velocity.y);
        }
        
        //Make Player walk animation plays based on input
        foreach (Animator anim in modeAnimations)
        {
            anim.SetFloat("Movement", Mathf.Abs(horizontal));
        }
    }

    //Method for player jumping
    protected void Jump()
    {
        //Wall Jump
        if (onWallCheck && !groundMiddle && powerVariable == PowerType.Stick && canWallStick && !wallJumpRecharging && !wallJumpRay)
        {
            // Clearing canWallStick stops HorizontalMovement from pinning the player back to the
            // wall on the next frame.
            canWallStick = false;
            canMove = false;

            // Facing right means the wall is on the right, so the push goes left, with 1.5 times
            // the force upward; wallJumpForce 400 gives (-400, 600).
            if (facingRight)
            {
                playerMovement.AddForce(new Vector2(-wallJumpForce, wallJumpForce * 1.5f));
            }
            else
            {
                playerMovement.AddForce(new Vector2(wallJumpForce, wallJumpForce * 1.5f));
            }

            // Stops a WallJump already running, so that it cannot reset the flags sooner.
            if (wallJumpRoutine != null)
            {
                StopCoroutine(wallJumpRoutine);
            }
            // StartWallJump flips facing and locks movement before the coroutine gives it back.
            StartWallJump();
            modeAnimations[(int)PowerType.Stick].SetBool("Sticking", false);

            //Jump sound
            baseSounds.PlayOneShot(playerJump);
        }
        //Regular Jump
        else if (onGround)
        {
            // A regular jump replaces the velocity, dropping horizontal speed to zero; Move
            // restores it on the next frame if canMove is set.
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, jumpHeight);
            onGround = false;

            //Jump sound
            baseSounds.PlayOneShot(playerJump);
        }

        //Jump Animation
        foreach (Animator anim in modeAnimations)
        {
            // Set on every mode animator so whichever sprite becomes visible is in the same state.
            anim.SetTrigger("Jump");
        }
    }

    //Enables movement during wall jump
    private void StartWallJump() 
    {
        // Facing is turned away from the wall just left, so the wall rays now cast away from it.
        canMove = false;
        wallStickTime = wallStickMaxTime;
        facingRight = !facingRight;
        wallJumpRecharging = true;
        Flip();
        wallJumpRoutine = StartCoroutine(WallJump());
    }

    //Resets back to default Values
    public IEnumerator WallJump()
    {
        // With wallJumpRecharge 0.1 and wallJumpTime 0.3, another wall jump is possible after 0.1
        // s, and control and sticking return at 0.3 s.
        yield return new WaitForSeconds(wallJumpRecharge);
        wallJumpRecharging = false;
        yield return new WaitForSeconds(wallJumpTime - wallJumpRecharge);
        canWallStick = true;
        canMove = true;
    }

    //Flips player and zapper
    private void Flip()
    {
        //disables flip during dash
        if (!isDashing)
        {
            if (facingRight)
            {
                // A fixed scale of 0.6 each way; a negative x mirrors the whole hierarchy,
                // zapperBarrel's position included.
                transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
            else
            {
                transform.localScale = new Vector3(-0.6f, 0.6f, 0.6f);
            }
        }
    }

    //Shoot Method
    private void Shooting()
    {
        if (canFire)
        {
            if (onGround)
            {
                // The shoot animation only plays on the ground, but the bullet fires either way.
                modeAnimations[(int)PowerType.Shoot].SetTrigger("Shoot");                
            }

            //Firing Sound
            specialSounds.PlayOneShot(playerZapperShot);

            //Actual instantiate of zapper
            Instantiate(zapperBullet, zapperBarrel.transform.position, zapperBarrel.transform.rotation);
            // A normal shot costs no ammo and is limited only by the cooldown.
            canFire = false;
            cooldownTime = coolDownMaxvalue;
        }
    }

    //Big Shot
    private void ChargeShot()
    {
        //Check if player can actually fire charge shot
        if (canFire && zapperAmmo >= 1)
        {
            //Charge Shoot sound
            specialSounds.PlayOneShot(playerMegaZapperShot);

            //Removed 1 ammo and shoot
            zapperAmmo -= 1;
            // The charge shot does not clear canFire or start the cooldown; it comes from
            // releasing a press that already fired a normal shot.
            modeAnimations[(int)PowerType.Shoot].SetTrigger("Shoot");
            Instantiate(bigZapperBullet, zapperBarrel.transform.position, zapperBarrel.transform.rotation);
        }
        else if (zapperAmmo == 0)
        {
            // Negative ammo is clamped to zero by HealthCheck, so exactly zero is the empty case.
            specialSounds.PlayOneShot(noAmmoTick);
        }
    }

    //Handles pause, jump, action and power swap input
    private void Inputs()
    {
        //Pause toggle
        if (Input.GetButtonDown("Pause") && !gameCompleted)
        {
            // The pause toggle is checked before canAct, so it works during knockback; Inputs is
            // not called while dead.
            baseSounds.PlayOneShot(playerPause, 0.2f);
            paused = !paused;
        }
        if (Input.GetButtonDown("SwapLeft") && paused)
        {
            baseSounds.PlayOneShot(menuClick, 0.2f);
        }

        if (canAct && !paused)
        {
            //Jumping
            if (Input.GetButtonDown("Jump"))
            {
                // Any wall contact allows the call; Jump itself decides between a wall jump, a
                // ground jump or neither.
                if (onGround || onWallCheck)
                {
                    Jump();
                }
            }

            //Shooting
            if (Input.GetButtonDown("Action") && powerVariable == PowerType.Shoot)
            {
                // A press fires a normal shot at once and arms the charge. Held 0.7 s with
                // megaShootUnlocked, the release also fires a charge shot.
                chargeStart = true;
                Shooting();
            }

            //Charge shot on release, or dash
            if (Input.GetButtonUp("Action") && powerVariable == PowerType.Shoot)
            {
                chargeSounds.Stop();
                if (chargeup >= 0.5f && megaShootUnlocked)
                {
                    ChargeShot();
                }
                // chargeup is reset on every release, though it only builds up while
                // megaShootUnlocked.
                chargeup = 0;
            }
            else if (Input.GetButtonDown("Action") && powerVariable == PowerType.Dash && canAct)
            {
                // Only one dash starts: Dash runs up to its first yield inside StartCoroutine,
                // clearing onGround and canDash, so the second check fails.
                if (canGroundDash && onGround)
                {
                    StartCoroutine(Dash());
                }
                if (canDash && !onGround)
                {
                    StartCoroutine(Dash());
                }
            }

            //Swapping powers
            if (unlockedPowers.Count > 0)
            {
                if (Input.GetButtonDown("SwapLeft") || Input.GetButtonDown("SwapRight"))
                {
                    // Leaving Stick releases any wall hold by restoring gravity.
                    if (powerVariable == PowerType.Stick)
                    {
                        ResetGravity();
                    }
                    baseSounds.PlayOneShot(playerPowerSwap, 0.15f);

                    if (Input.GetButtonDown("SwapLeft"))
                    {
                        // Wraps at both ends: with three powers, going left from 0 gives 2, and
                        // going right from 2 gives 0.
                        currentPowerIndex--;
                        if (currentPowerIndex < 0)
                        {
                            currentPowerIndex = unlockedPowers.Count - 1;
                        }
                    }
                    if (Input.GetButtonDown("SwapRight"))
                    {
                        currentPowerIndex++;
                        if (currentPowerIndex > unlockedPowers.Count - 1)
                        {
                            currentPowerIndex = 0;
                        }
                    }
                }
            }
        }
    }

    //Lets go of the wall when swapping away from stick
    private void ResetGravity()
    {
        // Clearing canWallStick keeps the player from re-sticking until ground contact re-enables
        // it.
        playerMovement.gravityScale = baseGravityScale;
        canWallStick = false;
    }

    //Shows only the sprite of the current power
    private void SpriteSwap()
    {
        int index = 0;
        foreach (GameObject sprite in ModeSprites)
        {
            // Shows only the sprite whose position equals the current power's enum value.
            sprite.GetComponent<SpriteRenderer>().enabled = index == (int)powerVariable;
            index++;
        }
    }

    //Helps increment time between shots
    private void UpdateCoolDown()
    {
        // With coolDownMaxvalue 0.25, canFire returns after a little over 0.25 s of unpaused time.
        cooldownTime -= Time.deltaTime;
        if (cooldownTime < 0)
        {
            canFire = true;
        }
    }

    //Dash Moevement
    private IEnumerator Dash()
    {
        // The dash collider is active only for the dash window.
        dashCollider.SetActive(true);
        specialSounds.PlayOneShot(playerDash);
        modeAnimations[(int)PowerType.Dash].SetBool("Dash", true);
        canMove = false;
        canDash = false;
        canGroundDash = false;
        onGround = false;
        canBeHurt = false;
        // Velocity and gravity are zeroed so DashCheck's translation is the only movement during
        // the dash.
        GetComponent<Rigidbody2D>().velocity = new Vector2(0,0);
        isDashing = true;
        // Every dash, ground or air, restarts the ground-dash cooldown.
        groundDashCooldown = groundDashMaxCooldown;
        playerMovement.gravityScale = 0;
        
        // After dashTime the flags and gravity are restored; canAct is left as it is.
        yield return new WaitForSeconds(dashTime);
        playerMovement.gravityScale = baseGravityScale;
        modeAnimations[(int)PowerType.Dash].SetBool("Dash", false);
        isDashing = false;
        canBeHurt = true;
        canMove = true;
        dashCollider.SetActive(false);
    }

    //Translates player based on input
    //If player is dashing on ground dashDashspeed is increased
    void DashCheck()
    {
        // Runs in FixedUpdate, so the speeds are distances per physics step: dashSpeed 0.3 at 50
        // steps per second over a 0.2 s dash gives about 10 steps, or 3 units. Losing canAct,
        // through knockback or death, halts the dash movement.
        if (isDashing && canAct)
        {
            if (!groundMiddle)
            {
                if (facingRight)
                    transform.Translate(transform.right * dashSpeed, Space.World);
                else
                    transform.Translate(-transform.right * dashSpeed, Space.World);
            }
            else
            {
                if (facingRight)
                    transform.Translate(transform.right * groundDashSpeed, Space.World);
                else
                    transform.Translate(-transform.right * groundDashSpeed, Space.World);
            }
        }
    }

    //Check for Player Health
    private void HealthCheck()
    {
        //Caps health
        if (playerHealth > maxPlayerHealth)
        {
            // Runs every Update, so pickups that overshoot the maximum are clamped on the next
            // frame.
            playerHealth = maxPlayerHealth;
        }
        //Respawn
        if (playerHealth <= 0 && !dead)
        {
            // Death sets dead before its first yield, so it is not started again on later frames.
            StartCoroutine("Death");
        }
        //Caps Zapper Ammo
        if (zapperAmmo > maxZapperAmmo)
        {
            zapperAmmo = maxZapperAmmo;
        }
        //If ammo is somehow negative remedies that
        if (zapperAmmo < 0)
        {
            zapperAmmo = 0;
        }
    }

    //Player death
    private IEnumerator Death()
    {
        //Death Sound
        baseSounds.PlayOneShot(playerDeath);

        //Player velocity is resetted and death animation plays
        playerMovement.velocity = new Vector2(0, 0);
        foreach (Animator anim in modeAnimations)
        {
            anim.SetBool("Dead", true);
        }

        //player dead bool for calling other methods
        dead = true;
        canMove = false;
        canAct = false;
        isDashing = false;
        // Collisions between these two layers are ignored for the death wait and restored before
        // Respawn.
        Physics2D.IgnoreLayerCollision(8, 10, true);
        //Grace period for the animation and respawn
        yield return new WaitForSeconds(deathTimer);

        foreach (Animator anim in modeAnimations)
        {
            anim.SetBool("Dead", false);
        }
        Physics2D.IgnoreLayerCollision(8, 10, false);
        Respawn();
    }

    //Sets the position of player based on the checkpoint location
    private void Respawn()
    {
        // Also called from Start, so the first spawn goes through the same reset.
        baseSounds.PlayOneShot(playerRespawn,0.4f);
        wallStickTime = wallStickMaxTime;
        canBeHurt = true;
        playerHealth = maxPlayerHealth;
        zapperAmmo = maxZapperAmmo;
        canFire = true;
        canMove = true;
        canAct = true;
        paused = false;
        // The ground-dash cooldown restarts in full after respawning.
        groundDashCooldown = groundDashMaxCooldown;

        //Respawn Code
        if (!CheckPoint.reachedFirstCheckpoint)
        {
            // Before the first checkpoint, the starting spawn point is written into PlayerPrefs;
            // afterwards the stored values are used as they are.
            PlayerPrefs.SetFloat("SpawnX", CheckPoint.instance.startingSpawnPointPos.transform.position.x);
            PlayerPrefs.SetFloat("SpawnY", CheckPoint.instance.startingSpawnPointPos.transform.position.y);
        }
        transform.position = new Vector2(PlayerPrefs.GetFloat("SpawnX"), PlayerPrefs.GetFloat("SpawnY"));

        dead = false;
        // Enemies are respawned along with the player.
        EnemySpawn.RespawnAll();
    }

    //Knock Back
    private IEnumerator KnockBack()
    {
        //Hit Sound
        baseSounds.PlayOneShot(playerHit);

        //Status bools
        isInKnockback = true;
        // Clearing canBeHurt gives an invulnerable window of knockBackTimer seconds.
        canBeHurt = false;
        canAct = false;
        canMove = false;
        foreach (Animator anim in modeAnimations)
        {
            anim.SetBool("Knockback", true);
        }

        if (facingRight)
        {
            // The push is backward relative to facing, not away from whatever hit the player.
            GetComponent<Rigidbody2D>().velocity = new Vector2(-knockBackAmount, knockBackAmount);
        }
        else
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(knockBackAmount, knockBackAmount);
        }
        yield return new WaitForSeconds(knockBackTimer);
        foreach (Animator anim in modeAnimations)
        {
            anim.SetBool("Knockback", false);
        }

        //Status bools
        canMove = true;
        canAct = true;
        isInKnockback = false;
        canBeHurt = true;
    }

    //Hurt Check
    public void OnTriggerEnter2D(Collider2D coll)
    {
        //Enemy Touches
        if (coll.gameObject.tag == "Lunger" && canBeHurt)
        {
            enemy = coll.gameObject;
            // A Lunger's damage is read from its parent, a Gakko's from the touched object itself.
            lungerScript = enemy.GetComponentInParent<Lunger>();
            playerHealth -= lungerScript.lungerDamage;
            StartCoroutine("KnockBack");
        }
        else if (coll.gameObject.tag == "Gakko" && canBeHurt)
        {
            enemy = coll.gameObject;
            gakkoScript = enemy.GetComponent<Gakko>();
            playerHealth -= gakkoScript.gakkoDamage;
            StartCoroutine("KnockBack");
        }
        else if (coll.gameObject.tag == "GakkoBullet")
        {
            // Enemy bullets are destroyed on contact even while the player is invulnerable.
            Destroy(coll.gameObject);
            if (canBeHurt)
            {
                playerHealth -= gakkoBulletDamage;
                StartCoroutine("KnockBack");
            }
        }
        //Pickup Items
        else if (coll.gameObject.tag == "Health+")
        {
            baseSounds.PlayOneShot(playerHealthPickup,0.4f);
            // Not capped here; HealthCheck clamps it on the next Update.
            playerHealth += healthRestoreAmount;
            Destroy(coll.gameObject);
        }
        else if (coll.gameObject.tag == "Ammo+")
        {
            baseSounds.PlayOneShot(playerAmmoPickup, 0.4f);
            zapperAmmo += zapperAmmoRestoreAmount;
            Destroy(coll.gameObject);
        }
        //Upgrade Items
        else if (coll.gameObject.tag == "MaxHealth+")
        {
            // Raising the maximum also adds the same amount to current health, so the new capacity
            // starts full.
            UpgradeCollected();
            maxPlayerHealth += healthUpgradeAmount;
            playerHealth += healthUpgradeAmount;

            //Death the health Item
            Destroy(coll.gameObject);

            //UpgradeText comment if not using text
            Instantiate(healthText, coll.transform.position, coll.transform.rotation);
        }
        else if (coll.gameObject.tag == "MaxAmmo+")
        {
            UpgradeCollected();
            maxZapperAmmo += zapperAmmoUpgradeAmount;
            zapperAmmo += zapperAmmoUpgradeAmount;
            //Death the Ammo Item
            Destroy(coll.gameObject);

            //UpgradeText comment if not using text
            Instantiate(ammoText, coll.transform.position, coll.transform.rotation);
        }
        //Pain Block
        else if (coll.gameObject.tag == "PainBlock")
        {
            if (canBeHurt)
            {
                playerHealth -= painBlockDamage;
                StartCoroutine("KnockBack");
            }
            
        }
        //Ability unlocks
        else if (coll.gameObject.tag == "DashUnlock")
        {
            dashUnlocked = true;
            //This is the Major Upgrade Sound
            baseSounds.PlayOneShot(majorUpgrades,0.2f);
            // The new power is appended, then currentPowerIndex is shifted according to which
            // power was selected.
            unlockedPowers.Add(PowerType.Dash);
            if(powerVariable == PowerType.Shoot)
            {
                currentPowerIndex = currentPowerIndex + 2;
            }
            else if(powerVariable == PowerType.Stick)
            {
                currentPowerIndex = currentPowerIndex + 1;
            }
            Destroy(coll.gameObject);
        }
        else if (coll.gameObject.tag == "ShootUnlock")
        {
            shootUnlocked = true;
           //This is the Major Upgrade Sound
            baseSounds.PlayOneShot(majorUpgrades, 0.2f);
            unlockedPowers.Add(PowerType.Shoot);
            Destroy(coll.gameObject);
        }
        else if (coll.gameObject.tag == "StickUnlock")
        {
            stickUnlocked = true;
            //This is the Major Upgrade Sound
            baseSounds.PlayOneShot(majorUpgrades, 0.2f);
            unlockedPowers.Add(PowerType.Stick);
            currentPowerIndex = currentPowerIndex+1;
            Destroy(coll.gameObject);
        }
        else if (coll.gameObject.tag == "MegaShootUnlock")
        {
            //This is the Major Upgrade Sound
            baseSounds.PlayOneShot(majorUpgrades, 0.2f);
            megaShootUnlocked = true;
            if (powerVariable == PowerType.Stick)
            {
                currentPowerIndex = currentPowerIndex - 1;
            }
            Destroy(coll.gameObject);
        }

        //EndGame Trigger
        if (coll.gameObject.tag == "GameEnd")
        {
            // A separate if rather than part of the else chain, so it is checked for every
            // trigger.
            gameCompleted = true;
        }
    }

    //While staying in contact with RechargeStation, player slowly recharges
    private void OnTriggerStay2D(Collider2D coll)
    {
        //Recharge Station Code
        if (coll.gameObject.tag == "RechargeStation")
        {
            // OnTriggerStay2D runs every physics step while overlapping. rechargeCooldown is
            // shared by all stations and not reset on exit.
            tempRechargeStation = coll.gameObject.GetComponent<Animator>();
            rechargeCooldown = rechargeCooldown - Time.deltaTime;
            // With rechargeMaxCooldown 0.5, health and ammo each gain 1 every 0.5 s until both are
            // full; overshoot of either is clamped by HealthCheck.
            if ((playerHealth < maxPlayerHealth || zapperAmmo < maxZapperAmmo))
            {
                if (rechargeCooldown <= 0)
                {
                    playerHealth += 1;
                    zapperAmmo += 1;
                    rechargeCooldown = rechargeMaxCooldown;

                    // The end sound marks the tick that fills both health and ammo.
                    if (playerHealth >= maxPlayerHealth && zapperAmmo >= maxZapperAmmo)
                    {
                        specialSounds.PlayOneShot(rechargeStationEnd, 0.5f);
                    }
                    else
                    {
                        specialSounds.PlayOneShot(rechargeStation, 0.5f);
                    }
                     tempRechargeStation.SetTrigger("Recharge");
                }
            }
        }
    }

    /// <summary>
    /// Shared by both maximum upgrades; upgradesFound counts toward totalUpgrades from Start.
    /// </summary>
    private void UpgradeCollected()
    {
        baseSounds.PlayOneShot(playerPowerPickup);
        //Update counter for upgradesFound
        upgradesFound += 1;
    }

    //Method for swtiching layers depending on situation
    private void Layers()
    {
        // Animator layer 1 has full weight in the air and none on the ground, in knockback or when
        // dead.
        if (onGround || isInKnockback || dead)
        {
            foreach (Animator anim in modeAnimations)
            {
                anim.SetLayerWeight(1, 0);
            }
        }
        else
        {
            foreach (Animator anim in modeAnimations)
            {
                anim.SetLayerWeight(1, 1);
            }
        }
    }

    //Footstep play
    public void Footsteps()
    {
        // Plays only when grounded, moving with an axis magnitude above 0.5 and alive; needing
        // canBeHurt means no steps during a dash or knockback.
        if (onGround && canAct && Mathf.Abs(horizontal) > 0.5 && dead == false && canBeHurt == true)
        {
            baseSounds.PlayOneShot(playerFootsteps,0.2f);
        }
    }
    //DevComand
    private void DevComands()
    {
        //O restores health
        if (Input.GetKeyDown(KeyCode.O))
        {
            // Debug keys bypass the unlock pickups; each press appends another entry, even for a
            // power already present.
            playerHealth = maxPlayerHealth;
        }
        //Keypad 1 cheats Mega Shot
        if (Input.GetKeyDown(KeyCode.Keypad1))
        {
            megaShootUnlocked = true;
            shootUnlocked = true;
            unlockedPowers.Add(PowerType.Shoot);
        }
        //Keypad 2 cheats Wall Stick
        if (Input.GetKeyDown(KeyCode.Keypad2))
        {
            stickUnlocked = true;
            unlockedPowers.Add(PowerType.Stick);
        }
        //Keypad 3 cheats Dash
        if (Input.GetKeyDown(KeyCode.Keypad3))
        {
            dashUnlocked = true;
            unlockedPowers.Add(PowerType.Dash);
        }
    }
}
