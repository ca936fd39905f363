/*
 * Builds, entirely in code, the level registered as "Main Scene". It sets up a collision matrix,
 * ground and walls, the player with its probes, bullets and sounds, and a following camera. It
 * also adds the pause and HUD canvases, checkpoints, pickups, doors, a breakable block, spikes,
 * two enemies, a sign and the end trigger. The position constants set x placement, and the shared
 * helpers Make, Box, Look, Prefab and Sound do the building. The nested builders create fresh
 * prefabs on every call, so each owner gets its own copies rather than a shared one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

namespace Example
{
    /// <summary>
    /// "Main Scene": a short level from left to right. The ground's top is y 0 and a player
    /// standing on it has its centre at y 0.48.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>
        /// Where the things of the level stand (x of their centre).
        /// </summary>
        public const float LeftWall = -15.5f, Secret = -12, Spawn = 0, HealthPickup = 3, ShootUnlock = 5,
            MaxAmmoUpgrade = 7, RechargeStation = 9, Door = 12, StickUnlock = 14, MegaShootUnlock = 16,
            MegaDoor = 19, DashUnlock = 21, Block = 24, SecondCheckPoint = 27, PainBlock = 29, LowWall = 31.25f,
            Lunger = 36, Ledge = 40, GakkoWall = 43.75f, Gakko = 46, Sign = 50, AmmoPickup = 52, GameEnd = 57;

        /// <summary>
        /// The player is built before the camera so the camera's script can be handed its
        /// transform. The first checkpoint's spawn point is made before the second checkpoint is
        /// given it.
        /// </summary>
        static void MainScene()
        {
            // The project's collision matrix: the secret probe meets secret areas only.
            for (int layer = 0; layer < 32; layer++)
            {
                // The last argument is the ignore flag. It is true for every layer except
                // SecretAreaLayer, including SecretLayer with itself, so layer 13 collides only
                // with layer 14.
                Physics2D.IgnoreLayerCollision(SecretLayer, layer, layer != SecretAreaLayer);
            }
            // Passing false keeps the player–enemy pair colliding. The next two calls use the
            // default ignore of true, so the player's bullets pass through the player and enemy
            // bullets pass through enemies.
            Physics2D.IgnoreLayerCollision(PlayerLayer, EnemyLayer, false);
            Physics2D.IgnoreLayerCollision(PlayerLayer, BulletLayer);
            Physics2D.IgnoreLayerCollision(EnemyLayer, EnemyBulletLayer);

            // Ground and walls, with a pit one unit deep after the Lunger's patrol.
            Ground("Ground", -15, Ledge, -1, 0);
            // Starting at Ledge + 2 = 42 leaves a two-unit gap from 40 to 42, and Pit Floor closes
            // that gap one unit lower.
            Ground("Ground Right", Ledge + 2, 60, -1, 0);
            Ground("Pit Floor", Ledge, Ledge + 2, -2, -1);
            // Its right edge at -15 meets the left end of Ground, and both walls rise 10 units
            // from y 0.
            Ground("Left Wall", -16, -15, 0, 10);
            Ground("Right Wall", 60, 61, 0, 10);
            // Half a unit wide and one unit high, centred on LowWall, so it covers x 31 to 31.5.
            Ground("Low Wall", LowWall - 0.25f, LowWall + 0.25f, 0, 1);
            Ground("Gakko Wall", GakkoWall - 0.25f, GakkoWall + 0.25f, 0, 1);

            var player = MakePlayer();

            var camera = Make("Main Camera", 0, 0, null, "MainCamera");
            // z -10 puts the camera in front of the z 0 plane that every other object is placed
            // on.
            camera.transform.localPosition = new Vector3(0, 0, -10);
            var follow = camera.AddComponent<MainCamera>();
            follow.Camera = camera.AddComponent<Camera>();
            follow.Player = player.transform;
            camera.AddComponent<NoiseAndGrain>();

            MakePauseScreen();
            MakeHud();

            // Checkpoints: the one holding the spawn point is made last, so it is the instance.
            var second = Make("CheckPoint 2", SecondCheckPoint, 0.5f).AddComponent<CheckPoint>();
            // Each checkpoint is a 1 × 2 trigger centred at y 0.5, so it spans y -0.5 to 1.5
            // across the ground line.
            Box(second.gameObject, 1, 2, true);
            var first = Make("CheckPoint", Spawn, 0.5f).AddComponent<CheckPoint>();
            Box(first.gameObject, 1, 2, true);
            // The spawn point is a child at local (0, 0), so its world position is the first
            // checkpoint's, (0, 0.5).
            first.startingSpawnPointPos = Make("SpawnPoint", 0, 0, first.transform).transform;
            // Both checkpoints hold the same spawn transform, not two copies.
            second.startingSpawnPointPos = first.startingSpawnPointPos;
            Make("EnemySpawn").AddComponent<EnemySpawn>();

            // Pickups, upgrades and unlocks.
            var secret = Make("SecretOverlay", Secret, 0.75f, null, null, SecretAreaLayer);
            Look(secret, "secretWall");
            Box(secret, 2, 1.5f, true);
            secret.AddComponent<SecretOverlay>();
            // As a child at local (0, -0.25) of the overlay at (-12, 0.75), the upgrade ends up at
            // (-12, 0.5). Only this upgrade and MaxAmmoUpgrade get a Pickupable.
            Pickup("MaxHealthUpgrade", "MaxHealth+", 0, -0.25f, secret.transform).AddComponent<Pickupable>();
            // Every pickup is a 0.5 trigger at y 0.5, so it covers y 0.25 to 0.75 above the
            // ground. The tag, e.g. "Health+", marks what kind of pickup it is.
            Pickup("HealthPickup", "Health+", HealthPickup, 0.5f);
            Pickup("ShootUnlock", "ShootUnlock", ShootUnlock, 0.5f);
            Pickup("MaxAmmoUpgrade", "MaxAmmo+", MaxAmmoUpgrade, 0.5f).AddComponent<Pickupable>();
            Pickup("StickUnlock", "StickUnlock", StickUnlock, 0.5f);
            Pickup("MegaShootUnlock", "MegaShootUnlock", MegaShootUnlock, 0.5f);
            Pickup("DashUnlock", "DashUnlock", DashUnlock, 0.5f);
            Pickup("AmmoPickup", "Ammo+", AmmoPickup, 0.5f);
            // A 1 × 2 trigger at y 1 spans y 0 to 2, so the station stands on the ground.
            var station = Make("RechargeStation", RechargeStation, 1, null, "RechargeStation");
            Box(station, 1, 2, true);
            station.AddComponent<Animator>();

            MakeDoor("DoorButton", Door, false);
            MakeDoor("MegaDoorButton", MegaDoor, true);

            // Being on GroundLayer and tagged "tile" makes it block like ground; its solid box
            // spans y 0 to 2.
            var block = Make("DestroyingBlock", Block, 1, null, "tile", GroundLayer);
            Look(block, "crackedBlock");
            Box(block, 1, 2);
            block.AddComponent<AudioSource>().clip = Sound("blockBreak");
            // Registers an animation event tied to BlockHit at 0.3 that calls DestroyBlock.
            block.AddComponent<Animator>().AddEvent("BlockHit", 0.3f, "DestroyBlock");
            block.AddComponent<DestroyingBlocks>();

            // The spikes are 0.5 tall at y 0.25, so they cover y 0 to 0.5, and they are a trigger
            // rather than a solid.
            var pain = Make("PainBlock", PainBlock, 0.25f, null, "PainBlock");
            Look(pain, "spikes");
            Box(pain, 1, 0.5f, true);
            pain.AddComponent<PainWall>().isActive = true;

            MakeLunger();
            MakeGakko();

            MakeText(Make("Sign", Sign, 1), "Hold Stick against a wall, then Jump", 3, 0.02f, 0.0005f);

            var end = Make("GameEnd", GameEnd, 1, null, "GameEnd");
            Box(end, 1, 2, true);
        }

        /// <summary>
        /// Converts edges to a centre and a size: Ground("Pit Floor", 40, 42, -2, -1) gives a 2 × 1
        /// box at (41, -1.5).
        /// </summary>
        static void Ground(string name, float left, float right, float bottom, float top)
        {
            // Every ground piece is tagged "tile" and sits on GroundLayer, the layer that the
            // whatIsWall masks select.
            var ground = Make(name, (left + right) / 2, (bottom + top) / 2, null, "tile", GroundLayer);
            Look(ground, "tile");
            Box(ground, right - left, top - bottom);
        }

        /// <summary>
        /// The name doubles as the sprite name, and the tag says what the pickup gives. The
        /// optional parent lets a pickup sit inside another object.
        /// </summary>
        static GameObject Pickup(string name, string tag, float x, float y, Transform parent = null)
        {
            var pickup = Make(name, x, y, parent, tag);
            Look(pickup, name);
            Box(pickup, 0.5f, 0.5f, true);
            return pickup;
        }

        /// <summary>
        /// Serves both scene objects and prefabs. It adds a TextMesh with its renderer, a 1 × 2
        /// trigger and an npcText with the given timer and rise settings, then returns the same
        /// object.
        /// </summary>
        static GameObject MakeText(GameObject go, string text, float seconds, float raiseSpeed, float raiseSlow)
        {
            go.AddComponent<TextMesh>().text = text;
            go.AddComponent<MeshRenderer>();
            Box(go, 1, 2, true);
            var script = go.AddComponent<npcText>();
            script.disappearTimer = seconds;
            script.raiseSpeed = raiseSpeed;
            script.raiseSlow = raiseSlow;
            return go;
        }

        static GameObject MakePlayer()
        {
            // At scale 0.6 the 1 × 1.6 box is 0.6 × 0.96 in the world, so its bottom, 0.48 − 0.48
            // = 0, rests exactly on the ground.
            var go = Make("Main Lizard", Spawn, 0.48f, null, "Player", PlayerLayer);
            go.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            go.AddComponent<Rigidbody2D>();
            Box(go, 1, 1.6f);
            var player = go.AddComponent<Player>();
            player.playerPos = go.transform;
            player.movementSpeed = 5;
            player.jumpHeight = 7;
            player.wallJumpForce = 250;
            player.facingRight = true;
            player.canBeHurt = true;

            // Probe offsets are local, so the 0.6 scale applies: -0.8 becomes -0.48 in the world,
            // which is exactly the box's bottom edge at y 0.
            player.groundCheckLeft = Make("groundCheckLeft", -0.4f, -0.8f, go.transform, null, PlayerLayer);
            player.groundCheckRight = Make("groundCheckRight", 0.4f, -0.8f, go.transform, null, PlayerLayer);
            player.groundCheckMiddle = Make("groundCheckMiddle", 0, -0.8f, go.transform, null, PlayerLayer);
            // Wall probes at local x 0.55 sit at 0.33 in the world, just past the box's half-width
            // of 0.3 on the +x side, which matches facingRight.
            player.wallCheckTop = Make("wallCheckTop", 0.55f, 0.6f, go.transform, null, PlayerLayer);
            player.wallCheckBottom = Make("wallCheckBottom", 0.55f, -0.6f, go.transform, null, PlayerLayer);
            player.zapperBarrel = Make("zapperBarrel", 0.8f, 0.1f, go.transform, null, PlayerLayer).transform;
            // DashCollider is a wider trigger, 1.4 local (0.84 world) across, shifted 0.3 local
            // along +x.
            Box(Make("DashCollider", 0.3f, 0, go.transform, "DashCollider", PlayerLayer), 1.4f, 1.4f, true);
            // This small child is the only object on SecretLayer, so it alone can overlap the
            // secret overlay.
            Box(Make("SecretCollider", 0, 0, go.transform, "SecretCollider", SecretLayer), 0.3f, 0.3f, true);
            var modes = new List<GameObject>();
            // ModeSprites follows this order: None, Shoot, Stick, Dash. Each child gets its own
            // sprite, named "lizard" plus the mode, and its own Animator.
            foreach (var mode in new[] { "None", "Shoot", "Stick", "Dash" })
            {
                var sprite = Make("Sprite " + mode, 0, 0, go.transform, null, PlayerLayer);
                Look(sprite, "lizard" + mode);
                sprite.AddComponent<Animator>();
                modes.Add(sprite);
            }
            player.ModeSprites = modes.ToArray();

            // Each call builds a new bullet prefab together with its own end-effect prefabs.
            player.zapperBullet = MakeZapperBullet("zapperBullet", "ZapperBullet", true, 0.3f, 0.15f);
            player.bigZapperBullet = MakeZapperBullet("bigZapperBullet", "MegaZapperBullet", false, 0.5f, 0.4f);

            player.dashDamage = 2;
            player.dashTime = 0.3f;
            player.dashSpeed = 0.25f;
            player.groundDashSpeed = 0.2f;
            player.groundDashMaxCooldown = 1;
            player.groundDashTime = 0.3f;
            player.knockBackTimer = 0.4f;
            player.knockBackAmount = 4;
            // These are bit masks, not layer indices: 1 << GroundLayer is 1 << 9 = 512, and the
            // same shift turns PlayerLayer 8 into 256 and EnemyLayer 10 into 1024.
            player.whatIsWall = 1 << GroundLayer;
            player.wallJumpTime = 0.3f;
            player.wallStickMaxTime = 1.5f;
            player.wallJumpRayL = 1;
            player.groundRayLength = 0.1f;
            player.wallRayLength = 0.1f;
            // Health and ammo both start at their maxima, 5 and 3.
            player.maxPlayerHealth = 5;
            player.playerHealth = 5;
            player.megaZapperDamage = 3;
            player.zapperDamage = 1;
            player.zapperAmmo = 3;
            player.maxZapperAmmo = 3;
            player.zapperTravelTime = 0.6f;
            player.coolDownMaxvalue = 0.3f;
            player.gakkoTouchDamage = 1;
            player.gakkoBulletDamage = 1;
            player.painBlockDamage = 1;
            player.zapperAmmoUpgradeAmount = 2;
            player.healthUpgradeAmount = 1;
            player.zapperAmmoRestoreAmount = 1;
            player.healthRestoreAmount = 2;
            player.playerLayer = 1 << PlayerLayer;
            player.enemyLayer = 1 << EnemyLayer;
            player.deathTimer = 2;
            player.rechargeMaxCooldown = 0.25f;
            // Starts empty, so no power is unlocked when the scene is built.
            player.unlockedPowers = new List<PowerType>();

            player.baseSounds = go.AddComponent<AudioSource>();
            player.specialSounds = go.AddComponent<AudioSource>();
            player.chargeSounds = go.AddComponent<AudioSource>();
            // Each Sound call makes a new clip named after its field, and that name is what Host
            // prints as "sound NAME" when the clip starts.
            player.playerFootsteps = Sound("playerFootsteps");
            player.playerZapperShot = Sound("playerZapperShot");
            player.playerMegaZapperShot = Sound("playerMegaZapperShot");
            player.playerDash = Sound("playerDash");
            player.playerJump = Sound("playerJump");
            player.playerPowerSwap = Sound("playerPowerSwap");
            player.playerHit = Sound("playerHit");
            player.playerDeath = Sound("playerDeath");
            player.playerHealthPickup = Sound("playerHealthPickup");
            player.playerAmmoPickup = Sound("playerAmmoPickup");
            player.playerPowerPickup = Sound("playerPowerPickup");
            player.playerRespawn = Sound("playerRespawn");
            player.playerLanding = Sound("playerLanding");
            player.playerMegaZapperCharge = Sound("playerMegaZapperCharge");
            player.playerPause = Sound("playerPause");
            player.wallStick = Sound("wallStick");
            player.noAmmoTick = Sound("noAmmoTick");
            player.rechargeStation = Sound("rechargeStation");
            player.rechargeStationEnd = Sound("rechargeStationEnd");
            player.menuClick = Sound("menuClick");
            player.majorUpgrades = Sound("majorUpgrades");

            // Both popup prefabs show for 1 second and use a faster rise and slow-down than the
            // sign.
            player.healthText = MakeText(Prefab("HealthText"), "+1 Max Health", 1, 0.05f, 0.002f);
            player.ammoText = MakeText(Prefab("AmmoText"), "+2 Max Ammo", 1, 0.05f, 0.002f);
            return go;
        }

        static Rigidbody2D MakeZapperBullet(string name, string tag, bool small, float width, float height)
        {
            // Bullets go on BulletLayer, which the matrix sets to ignore the player.
            var go = Prefab(name, tag, BulletLayer);
            Look(go, name);
            var body = go.AddComponent<Rigidbody2D>();
            // Zero gravity keeps the shot on a straight line.
            body.gravityScale = 0;
            Box(go, width, height, true);
            var bullet = go.AddComponent<ZapperBullet>();
            bullet.bulletSpeed = 0.2f;
            // True for the small shot, false for the mega shot.
            bullet.bulletType = small;
            // Both bullet types get both end effects, and each BulletEnd call builds a new one, so
            // four end prefabs are made in all.
            bullet.bulletEnd = BulletEnd("zapperEnd");
            bullet.bigBulletEnd = BulletEnd("megaZapperEnd");
            return body;
        }

        static GameObject BulletEnd(string name)
        {
            var go = Prefab(name);
            Look(go, name);
            // The effect removes itself: the event at 0.2 calls DestroyObject.
            go.AddComponent<Animator>().AddEvent(null, 0.2f, "DestroyObject");
            go.AddComponent<BulletEnd>();
            return go;
        }

        static void MakeDoor(string name, float x, bool mega)
        {
            // The button stands at y 0, and its box is raised by 0.6 so that its 1.2 height spans
            // y 0 to 1.2.
            var go = Make(name, x, 0, null, "Button");
            Box(go, 0.6f, 1.2f, true, 0, 0.6f);
            go.AddComponent<Animator>();
            var button = go.AddComponent<DoorButton>();
            button.doorOpenTime = 1;
            button.isMegaZapperDoor = mega;
            button.doorSounds = go.AddComponent<AudioSource>();
            button.doorOpen = Sound("doorOpen");
            button.buttonHit = Sound("buttonHit");
            var door = Make("Door", 0, 1.5f, go.transform, "Door");
            Look(door, mega ? "megaDoor" : "door");
            door.AddComponent<Animator>();
            // The 0.5 × 3 collider sits at local y 1.5, so it spans y 0 to 3. Being on
            // GroundLayer, it blocks the player and falls under the whatIsWall masks.
            Box(Make("DoorColliderMiddle", 0, 1.5f, go.transform, "Door", GroundLayer), 0.5f, 3);
        }

        /// <summary>
        /// Shared enemy setup: drop chance and amount range, hit and death timers, an EnemyCheck,
        /// and two sprite children named after the enemy's object, e.g. "Lunger" and "LungerHit".
        /// </summary>
        static void Enemy(BaseEnemy enemy, int pickupMax)
        {
            enemy.healthPickupChance = 0.5f;
            // Each call builds new drop prefabs, so the two enemies do not share them.
            enemy.healthPickup = Drop("HealthDrop", "Health+");
            enemy.ammoPickup = Drop("AmmoDrop", "Ammo+");
            enemy.pickupMinValue = 1;
            // The amount range starts at 1 and goes up to 3 for the Lunger or 2 for the Gakko.
            enemy.pickupMaxValue = pickupMax;
            enemy.HitTimer = 0.2f;
            enemy.deathTimer = 0.5f;
            enemy.gameObject.AddComponent<EnemyCheck>();
            Look(Make("Sprite", 0, 0, enemy.transform, null, EnemyLayer), enemy.name).gameObject.AddComponent<Animator>();
            Look(Make("SpriteHit", 0, 0, enemy.transform, null, EnemyLayer), enemy.name + "Hit").gameObject.AddComponent<Animator>();
        }

        static GameObject Drop(string name, string tag)
        {
            var go = Prefab(name, tag);
            Look(go, name);
            go.AddComponent<Rigidbody2D>();
            // Two boxes: a solid 0.3 one that lets the falling body rest on the ground, and a
            // larger 0.5 trigger for collecting.
            Box(go, 0.3f, 0.3f);
            Box(go, 0.5f, 0.5f, true);
            return go;
        }

        static void MakeLunger()
        {
            var go = Make("Lunger", Lunger, 0.5f, null, null, EnemyLayer);
            go.AddComponent<Rigidbody2D>();
            // The body box at y 0.5 spans 0.2 to 0.8. The feet circle, 0.3 lower with radius 0.2,
            // reaches down to y 0 and carries the body on the ground.
            Box(go, 0.8f, 0.6f);
            var lunger = go.AddComponent<Lunger>();
            Enemy(lunger, 3);
            var feet = Make("FeetCollider", 0, -0.3f, go.transform, null, EnemyLayer).AddComponent<CircleCollider2D>();
            feet.radius = 0.2f;
            // A wider 1.6 × 1 trigger tagged "Lunger" surrounds the body.
            Box(Make("DamageArea", 0, 0, go.transform, "Lunger", EnemyLayer), 1.6f, 1, true);
            lunger.groundCheck = Make("groundCheck", 0, -0.55f, go.transform, null, EnemyLayer).transform;
            // The wall and floor probes sit on the -x side, with the floor probe also below the
            // body.
            lunger.wallCheck = Make("wallCheck", -0.5f, 0, go.transform, null, EnemyLayer).transform;
            lunger.floorCheck = Make("floorCheck", -0.6f, -0.6f, go.transform, null, EnemyLayer).transform;
            lunger.playerCheck = Make("playerCheck", 0, 0, go.transform, null, EnemyLayer).transform;
            lunger.movementSpeed = 1.5f;
            lunger.lungeSpeed = 5;
            lunger.maxHealth = 4;
            lunger.groundRaylength = 0.2f;
            lunger.wallCheckRadius = 0.1f;
            // 1 << 9 = 512, the mask for GroundLayer alone.
            lunger.whatIsWall = 1 << GroundLayer;
            lunger.sightRange = 4;
            lunger.lungerDamage = 1;
            lunger.alertTimer = 0.5f;
            lunger.lungeTimer = 0.6f;
            lunger.maxAttackCooldown = 2;
            lunger.lizardSounds = go.AddComponent<AudioSource>();
            lunger.walkingSound = Sound("lungerWalk");
            // Sounds gives two clips per name: "lungerAlert1" and "lungerAlert2".
            lunger.alertSound = Sounds("lungerAlert");
            lunger.chargingSound = Sounds("lungerCharge");
            lunger.hurtSound = Sound("lungerHurt");
            lunger.deathSound = Sounds("lungerDeath");
        }

        static void MakeGakko()
        {
            // At y 0.6 the 1.2-tall trigger spans y 0 to 1.2. The Gakko gets no Rigidbody2D,
            // unlike the Lunger.
            var go = Make("Gakko", Gakko, 0.6f, null, "Gakko", EnemyLayer);
            Box(go, 0.8f, 1.2f, true);
            var gakko = go.AddComponent<Gakko>();
            Enemy(gakko, 2);
            gakko.isStandingGakko = true;
            gakko.coolDownMaxvalue = 1.5f;
            gakko.gakkoDamage = 1;
            gakko.Maxhealth = 3;
            // Each muzzle point is a child whose local rotation sets its direction: 0, 30, -30 and
            // 90 degrees about z.
            gakko.horizontalShot = Make("horizontalShot", 0.6f, 0.2f, go.transform).transform;
            gakko.angledUpShot = Make("angledUpShot", 0.5f, 0.5f, go.transform).transform;
            gakko.angledUpShot.localRotation = Quaternion.Euler(0, 0, 30);
            gakko.angledDownShot = Make("angledDownShot", 0.5f, -0.2f, go.transform).transform;
            gakko.angledDownShot.localRotation = Quaternion.Euler(0, 0, -30);
            gakko.verticalShot = Make("verticalShot", 0, 0.8f, go.transform).transform;
            gakko.verticalShot.localRotation = Quaternion.Euler(0, 0, 90);
            gakko.gakkoSounds = go.AddComponent<AudioSource>();
            gakko.shootSound = Sounds("gakkoShoot");
            gakko.hurtSound = Sounds("gakkoHurt");
            gakko.deathSound = Sounds("gakkoDeath");

            // The bullet prefab sits on EnemyBulletLayer, which ignores EnemyLayer, so the Gakko's
            // own shots pass through enemies.
            var bullet = Prefab("GakkoBullet", "GakkoBullet", EnemyBulletLayer);
            Look(bullet, "gakkoBullet");
            bullet.AddComponent<Rigidbody2D>().gravityScale = 0;
            Box(bullet, 0.2f, 0.2f);
            // A solid 0.2 box plus a trigger circle of radius 0.15.
            var hit = bullet.AddComponent<CircleCollider2D>();
            hit.isTrigger = true;
            hit.radius = 0.15f;
            var script = bullet.AddComponent<GakkoBullet>();
            script.bulletSpeed = 0.1f;
            script.bulletRange = 2;
            script.gakkoBulletEnd = BulletEnd("gakkoBulletEnd");
            gakko.GakkoBullet = bullet;
        }

        static void MakePauseScreen()
        {
            var go = Make("Pause Screen");
            go.AddComponent<Image>();
            var pause = go.AddComponent<PauseScreen>();
            pause.healthText = Ui<Text>("Health", go.transform);
            pause.ammoText = Ui<Text>("Ammo", go.transform);
            pause.upgradesFoundText = Ui<Text>("Upgrades Found", go.transform);
            pause.statsScreenText = Ui<Text>("Stats", go.transform);
            pause.shootUnlocked = Ui<Text>("Shoot Unlocked", go.transform, "???");
            pause.stickUnlocked = Ui<Text>("Stick Unlocked", go.transform, "???");
            pause.dashUnlocked = Ui<Text>("Dash Unlocked", go.transform, "???");
            pause.megaShootUnlocked = Ui<Text>("Mega Shoot Unlocked", go.transform, "???");
            // The four unlock labels start as "???" in mid grey.
            foreach (var locked in new[] { pause.shootUnlocked, pause.stickUnlocked, pause.dashUnlocked, pause.megaShootUnlocked })
            {
                locked.color = new Color(0.5f, 0.5f, 0.5f, 1);
            }
            pause.controlScreen = Ui<Image>("Controls", go.transform);
            pause.creditsScreen = Ui<Image>("Credits", go.transform);
            pause.statsScreen = Ui<Image>("Stats Screen", go.transform);
        }

        static void MakeHud()
        {
            var bar = Make("HealthBar").AddComponent<HealthBar>();
            bar.gameObject.AddComponent<RectTransform>();
            bar.top = Ui<Image>("Top", bar.transform);
            bar.bottom = Ui<Image>("Bottom", bar.transform);
            // Both heart prefabs are built switched off.
            bar.fullPrefab = Heart<FullHealthSprite>("FullHeart");
            bar.emptyPrefab = Heart<EmptyHealthSprite>("EmptyHeart");

            var ui = Make("PlayerUI").AddComponent<PlayerUI>();
            ui.onScreenAmmoIcon = Ui<Image>("Ammo Icon", ui.transform);
            ui.onScreenAmmoText = Ui<Text>("Ammo Text", ui.transform);

            var swap = Make("AbilitySwapUI");
            swap.AddComponent<Image>();
            var icons = swap.AddComponent<AbilitySwapUI>();
            icons.noneEquipped = new Sprite("noneEquipped");
            icons.shootEquipped = new Sprite("shootEquipped");
            icons.stickEquipped = new Sprite("stickEquipped");
            icons.dashEquipped = new Sprite("dashEquipped");
            icons.shootEquippedSolo = new Sprite("shootEquippedSolo");
            icons.shootEquippedBeforeMax = new Sprite("shootEquippedBeforeMax");
            icons.stickEquippedBeforeMax = new Sprite("stickEquippedBeforeMax");
        }

        /// <summary>
        /// Builds a heart prefab: the marker component T, an Image whose sprite has the same name,
        /// and the object set inactive.
        /// </summary>
        static Image Heart<T>(string name) where T : Component
        {
            var heart = Prefab(name);
            heart.AddComponent<T>();
            var image = heart.AddComponent<Image>();
            image.sprite = new Sprite(name);
            heart.SetActive(false);
            return image;
        }
    }
}
