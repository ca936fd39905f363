/*
 * Plays the main scene through Game to check the player's walking, jumping, ground and wall
 * probes, the shoot, stick and dash powers, and power unlocks and swaps. Powers are equipped with
 * Keypad1, Keypad2 and Keypad3 commands before use, and Body fetches the player's Rigidbody2D on
 * each access. The asserts rest on the frame counts in the commands, so changing the player's
 * speeds, cooldowns or timers means updating the counts here.
 */
using System.Linq;
using UnityEngine;
using Example;
using Xunit;

public class PlayerTests
{
    static Rigidbody2D Body
    {
        get { return Game.Player.GetComponent<Rigidbody2D>(); }
    }

    [Fact]
    public void HorizontalMovesAndTurnsThePlayerAndJumpWorksFromTheGroundOnly()
    {
        var game = new Game("Main Scene");
        var player = Game.Player;
        // A left walk flips localScale.x negative so the player faces left, and footsteps play
        // while it is grounded.
        game.Do("20 Horizontal=-1");
        Assert.False(player.facingRight);
        Assert.Equal(-0.6f, player.transform.localScale.x);
        Assert.InRange(player.transform.position.x, -2f, -1.8f);
        Assert.True(game.Heard("playerFootsteps"));
        Assert.True(player.onGround);

        // A jump from the ground sets vertical velocity to exactly 7.
        game.Do("1 Jump");
        Assert.Equal(7, Body.velocity.y);
        Assert.True(game.Heard("playerJump"));
        // Ten frames into the air a second Jump does nothing: gravity has already cut velocity
        // below 7 and no jump sound plays.
        game.Do("10", "1 Jump");
        Assert.True(Body.velocity.y < 7 - 0.1f);
        Assert.False(game.Heard("playerJump"));
        Assert.True(player.transform.position.y > 1.5f);
        game.Until(() => player.onGround);
        Assert.True(game.Heard("playerLanding"));
        // A few frames after landing the player rests at 0.48, the height At uses by default, with
        // no vertical velocity.
        game.Do("3");
        Assert.Equal(0.48f, player.transform.position.y, 3);
        Assert.Equal(0, Body.velocity.y);
    }

    [Fact]
    public void TheGroundProbesFindTheGroundBelowEitherFoot()
    {
        var game = new Game("Main Scene");
        var player = Game.Player;
        // Standing on the pit's edge with only the right foot over the ground.
        game.At(Scenes.Ledge + 2 - 0.1f, 0.48f);
        Assert.True(player.onGround);
        game.At(Scenes.Ledge + 1, 0.48f);
        // One unit further over the pit neither probe finds ground.
        Assert.False(player.onGround);
    }

    [Fact]
    public void StickHoldsThePlayerOnAWallUntilItJumpsAwayOrTimeRunsOut()
    {
        var game = new Game("Main Scene");
        var player = Game.Player;
        // Keypad2 equips Stick.
        game.Do("1 Keypad2");
        Assert.Equal(PowerType.Stick, player.powerVariable);
        // Facing a wall on its right, a little away from it, the wall probes reach it.
        game.At(Scenes.LowWall - 0.25f - 0.35f);
        Assert.True(player.onWallCheck);
        // From one unit right of the left wall, ten frames walking left and a jump reach the wall,
        // where Stick holds the player by setting gravityScale to 0.
        game.At(Scenes.LeftWall + 1);
        game.Do("10 Horizontal=-1", "1 Jump Horizontal=-1");
        game.Until(() => Body.gravityScale == 0);
        Assert.True(player.onWallCheck);
        Assert.True(game.Heard("wallStick"));
        var y = player.transform.position.y;
        game.Do("20 Horizontal=-1");
        // While stuck, 20 frames of pushing into the wall leave y unchanged to three decimals.
        Assert.Equal(y, player.transform.position.y, 3);

        // Jumping off turns the player to face right and throws it up and away from the wall.
        game.Do("1 Jump Horizontal=-1", "5");
        Assert.True(player.facingRight);
        Assert.True(Body.velocity.x > 0);
        Assert.True(player.transform.position.y > y);
        Assert.True(game.Heard("playerJump"));

        // Back on the wall, it slides off once wallStickMaxTime has passed.
        game.Until(() => player.onGround);
        game.Do("40 Horizontal=-1", "1 Jump Horizontal=-1");
        game.Until(() => Body.gravityScale == 0);
        game.Do("76 Horizontal=-1");
        Assert.False(player.canWallStick);
        Assert.Equal(1, Body.gravityScale);
        Assert.True(Body.velocity.y < 0);
    }

    [Fact]
    public void WithoutStickOrNearTheFloorThePlayerDoesNotStick()
    {
        var game = new Game("Main Scene");
        var player = Game.Player;
        game.At(Scenes.LeftWall + 1);
        // Without Stick the player reaches the wall and lands, and no wallStick sound plays.
        game.Do("10 Horizontal=-1", "1 Jump Horizontal=-1");
        game.Until(() => player.onWallCheck);
        game.Until(() => player.onGround);
        Assert.False(game.Heard("wallStick"));
        // With Stick equipped, a jump from beside the wall touches it within 4 frames, yet gravity
        // stays at 1 because the player is still close to the floor.
        game.Do("1 Keypad2", "1 Jump Horizontal=-1", "4 Horizontal=-1");
        Assert.True(player.onWallCheck);
        Assert.Equal(1, Body.gravityScale);
    }

    [Fact]
    public void ActionShootsOnItsCooldownAndAHeldReleaseFiresAChargedShotForAmmo()
    {
        var game = new Game("Main Scene");
        var player = Game.Player;
        // Keypad1 equips shooting; an Action 6 frames after the first shot fires nothing, and one
        // 15 frames after that fires again.
        game.Do("1 Keypad1", "1 Action");
        Assert.NotNull(GameObject.Find("zapperBullet(Clone)"));
        Assert.True(game.Heard("playerZapperShot"));
        game.Do("5", "1 Action");
        Assert.False(game.Heard("playerZapperShot"));
        game.Do("15", "1 Action");
        Assert.True(game.Heard("playerZapperShot"));

        // A 20-frame hold plays the charge sound, but releasing then fires no big shot and spends
        // no ammo; a 26-frame hold fires bigZapperBullet for one ammo, 3 to 2.
        game.Do("20", "20 Action");
        Assert.True(game.Heard("playerMegaZapperCharge"));
        game.Do("1");
        Assert.Null(GameObject.Find("bigZapperBullet(Clone)"));
        Assert.Equal(3, player.zapperAmmo);
        game.Do("20", "26 Action", "1");
        Assert.NotNull(GameObject.Find("bigZapperBullet(Clone)"));
        Assert.True(game.Heard("playerMegaZapperShot"));
        Assert.Equal(2, player.zapperAmmo);

        player.zapperAmmo = 0;
        // With no ammo a full charge only plays noAmmoTick, and ammo stays at 0.
        game.Do("20", "26 Action", "1");
        Assert.True(game.Heard("noAmmoTick"));
        Assert.Equal(0, player.zapperAmmo);
    }

    [Fact]
    public void BulletsFlyThenExpireLeavingAnEndEffectThatRemovesItself()
    {
        var game = new Game("Main Scene");
        // Turning left for a frame before firing sends the bullet left.
        game.Do("1 Keypad1", "1 Horizontal=-1", "1 Action", "1");
        var bullet = GameObject.Find("zapperBullet(Clone)");
        var x = bullet.transform.position.x;
        game.Do("10");
        // Over 10 frames the bullet moves 2 units, 0.2 per frame, with its scale x at -1 to match
        // its direction.
        Assert.Equal(x - 2, bullet.transform.position.x, 2);
        Assert.Equal(-1, bullet.transform.localScale.x);
        // When the bullet expires it leaves a zapperEnd effect, which destroys itself within 12
        // frames.
        game.Until(() => bullet == null);
        var end = GameObject.Find("zapperEnd(Clone)");
        Assert.NotNull(end);
        game.Do("12");
        Assert.True(end == null);
    }

    [Fact]
    public void DashCrossesTheGroundOnItsCooldownAndOnceEachTimeInTheAir()
    {
        var game = new Game("Main Scene");
        var player = Game.Player;
        // Keypad3 equips Dash, and the player starts on the ground at x = -5.
        game.Do("1 Keypad3").At(-5);
        // A dash turns off gravity for about 15 frames and carries the player about 3 units, from
        // -5 to near -2.
        game.Do("1 Action");
        Assert.True(player.isDashing);
        Assert.Equal(0, Body.gravityScale);
        Assert.True(game.Heard("playerDash"));
        game.Do("15");
        Assert.False(player.isDashing);
        Assert.Equal(1, Body.gravityScale);
        Assert.InRange(player.transform.position.x, -2.2f, -1.8f);

        // A second dash straight away is refused by the cooldown; 40 frames later it works.
        game.Do("1 Action");
        Assert.False(player.isDashing);
        game.Do("40", "1 Action");
        Assert.True(player.isDashing);

        // In the air one dash is allowed; a second one after it ends, while still off the ground,
        // is refused.
        game.Do("60", "1 Jump", "5", "1 Action");
        Assert.True(player.isDashing);
        Assert.False(player.onGround);
        game.Do("15", "1 Action");
        Assert.False(player.isDashing);
        Assert.False(player.onGround);
    }

    [Fact]
    public void ADashBreaksADestroyingBlockThatStopsAWalk()
    {
        var game = new Game("Main Scene");
        var player = Game.Player;
        game.Do("1 Keypad3").At(Scenes.Block - 2);
        game.Do("30 Horizontal=1");
        // Walking right from two units before the block stops 0.8 units short of its x, so the
        // block blocks the walk.
        Assert.InRange(player.transform.position.x, Scenes.Block - 0.81f, Scenes.Block - 0.79f);
        var block = GameObject.Find("DestroyingBlock");
        // A dash into the block disables its collider within 10 frames, plays blockBreak, destroys
        // it within 20 more and lets the player pass its x.
        game.Do("1 Action");
        game.Until(() => !block.GetComponent<BoxCollider2D>().enabled, 10);
        Assert.True(game.Heard("blockBreak"));
        game.Do("20");
        Assert.True(block == null);
        Assert.True(player.transform.position.x > Scenes.Block);
    }

    [Fact]
    public void UnlocksAddPowersAndSwapsCycleThemWithTheSpritesAndIcon()
    {
        var game = new Game("Main Scene");
        var player = Game.Player;
        var icon = Game.Get<UnityEngine.UI.Image>("AbilitySwapUI");
        Assert.Equal("noneEquipped", icon.sprite.name);
        game.At(Scenes.ShootUnlock - 1).Do("20 Horizontal=1");
        Assert.Equal(PowerType.Shoot, player.powerVariable);
        Assert.True(game.Heard("majorUpgrades"));
        // ModeSprites has four entries; index 1 is enabled for Shoot, index 2 for Stick and index
        // 3 for Dash.
        Assert.Equal(new[] { false, true, false, false }, player.ModeSprites.Select(s => s.GetComponent<SpriteRenderer>().enabled));
        // The icon's sprite name follows both the equipped power and how many are unlocked:
        // shootEquippedSolo with one power, shootEquippedBeforeMax with two, shootEquipped with
        // all three.
        Assert.Equal("shootEquippedSolo", icon.sprite.name);
        game.At(Scenes.StickUnlock - 1).Do("20 Horizontal=1");
        Assert.Equal(PowerType.Stick, player.powerVariable);
        Assert.Equal("stickEquippedBeforeMax", icon.sprite.name);
        game.At(Scenes.MegaShootUnlock - 1).Do("20 Horizontal=1");
        // Mega shoot sets a flag and equips Shoot but adds no power, so unlockedPowers ends with
        // three entries.
        Assert.True(player.megaShootUnlocked);
        Assert.Equal(PowerType.Shoot, player.powerVariable);
        Assert.Equal("shootEquippedBeforeMax", icon.sprite.name);
        game.At(Scenes.DashUnlock - 1).Do("20 Horizontal=1");
        Assert.Equal(new[] { PowerType.Shoot, PowerType.Stick, PowerType.Dash }, player.unlockedPowers);
        Assert.Equal(PowerType.Dash, player.powerVariable);
        Assert.Equal("dashEquipped", icon.sprite.name);
        Assert.True(player.ModeSprites[3].GetComponent<SpriteRenderer>().enabled);

        // SwapRight from Dash, the last unlocked power, wraps round to Shoot, the first.
        game.Do("1 SwapRight");
        Assert.Equal(PowerType.Shoot, player.powerVariable);
        Assert.True(game.Heard("playerPowerSwap"));
        Assert.Equal("shootEquipped", icon.sprite.name);
        // Two SwapLefts from Shoot wrap round to Dash, then reach Stick.
        game.Do("1 SwapLeft", "1", "1 SwapLeft", "1");
        Assert.Equal(PowerType.Stick, player.powerVariable);
        Assert.Equal("stickEquipped", icon.sprite.name);
        Assert.Equal(new[] { false, false, true, false }, player.ModeSprites.Select(s => s.GetComponent<SpriteRenderer>().enabled));
    }
}
