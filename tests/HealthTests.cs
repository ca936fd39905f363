/*
 * Drives the main scene through Game to check player damage, the hurt cooldown, death and
 * checkpoint respawn, pickups and upgrades, and the recharge station. Each test builds a fresh
 * Game, places the player with At, walks it with typed commands, then asserts on Player fields,
 * physics state and printed sounds. Heard reads and clears the printed lines, so each Heard check
 * only sees sounds printed since the previous Heard or Printed call.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class HealthTests
{
    [Fact]
    public void PainBlocksHurtAndKnockThePlayerBackThenItCanBeHurtAgain()
    {
        var game = new Game("Main Scene");
        var player = Game.Player;
        // Starting 1.5 units left of the block and walking right for 20 frames carries the player
        // into it; one touch costs one point, leaving 4 here and 3 after the second touch below.
        game.At(Scenes.PainBlock - 1.5f).Do("20 Horizontal=1");
        Assert.Equal(4, player.playerHealth);
        Assert.True(game.Heard("playerHit"));
        // After a hit canBeHurt stays false, and the knockback both lifts the player above the
        // 0.48 standing height and pushes it left, away from the block it walked into.
        Assert.False(player.canBeHurt);
        Assert.True(player.transform.position.y > 0.6f);
        Assert.True(player.GetComponent<Rigidbody2D>().velocity.x < 0);
        // Until runs single frames until the hurt window ends, and its default cap of 1000 frames
        // fails the test if it never does.
        game.Until(() => player.canBeHurt);
        // Standing right on the block once canBeHurt is back proves contact hurts again, not only
        // on the first touch.
        game.At(Scenes.PainBlock).Do("2");
        Assert.Equal(3, player.playerHealth);
    }

    [Fact]
    public void LungerAndGakkoTouchesAndGakkoBulletsHurt()
    {
        var game = new Game("Main Scene");
        var player = Game.Player;
        // Game.Lunger is the single live Lunger; 0.7 units to its left is close enough to touch
        // it.
        game.At(Game.Lunger.transform.position.x - 0.7f);
        Assert.Equal(4, player.playerHealth);
        game.Until(() => player.canBeHurt);
        game.At(Scenes.Gakko - 0.5f);
        Assert.Equal(3, player.playerHealth);
        game.Until(() => player.canBeHurt);
        // At 1.1 units from the Gakko the player is no longer touching it, so the third hit within
        // 100 frames has to come from a Gakko bullet.
        game.At(Scenes.Gakko - 1.1f);
        game.Until(() => player.playerHealth == 2, 100);
    }

    [Fact]
    public void AtNoHealthThePlayerDiesAndRespawnsAtTheLastCheckpointWithEnemies()
    {
        var game = new Game("Main Scene");
        var player = Game.Player;
        var lunger = Game.Lunger;
        // With the Lunger at one health, finding a Lunger with 4 health after respawn shows that a
        // new enemy replaced this one.
        lunger.health = 1;
        // One frame on the second checkpoint records it as the respawn point.
        game.At(Scenes.SecondCheckPoint).Do("1");
        player.playerHealth = 1;
        // Emptied ammo lets the respawn check show ammo is refilled to maxZapperAmmo as well as
        // health.
        player.zapperAmmo = 0;
        game.At(Scenes.PainBlock);
        Assert.True(player.dead);
        Assert.True(game.Heard("playerDeath"));
        // While dead, collisions between layers 8 and 10 are ignored; respawn turns them back on.
        Assert.True(Physics2D.GetIgnoreLayerCollision(8, 10));
        // Walking input does nothing while dead: after 20 frames of it x is still at the block, to
        // two decimals.
        game.Do("20 Horizontal=1");
        Assert.Equal(Scenes.PainBlock, player.transform.position.x, 2);
        // Respawn comes after a delay, so the test waits up to 200 frames for dead to clear.
        game.Until(() => !player.dead, 200);
        Assert.True(game.Heard("playerRespawn"));
        Assert.Equal(new Vector3(Scenes.SecondCheckPoint, 0.5f, 0), player.transform.position);
        Assert.Equal(player.maxPlayerHealth, player.playerHealth);
        Assert.Equal(player.maxZapperAmmo, player.zapperAmmo);
        Assert.False(Physics2D.GetIgnoreLayerCollision(8, 10));
        game.Do("1");
        // Unity's overloaded == reports the old Lunger as null one frame after respawn, and
        // Game.Lunger now finds a new one at full health.
        Assert.True(lunger == null);
        Assert.Equal(4, Game.Lunger.health);
    }

    [Fact]
    public void PickupsRestoreUpToTheCapsAndUpgradesRaiseThem()
    {
        var game = new Game("Main Scene");
        var player = Game.Player;
        // The scene holds two upgrades, and upgradesFound counts them as they are taken below: 1
        // after the ammo upgrade, 2 after the secret.
        Assert.Equal(2, player.totalUpgrades);
        player.playerHealth = 2;
        game.At(Scenes.HealthPickup - 1).Do("20 Horizontal=1");
        Assert.Equal(4, player.playerHealth);
        Assert.True(game.Heard("playerHealthPickup"));
        // A used health pickup is removed, so GameObject.Find returns null for it.
        Assert.Null(GameObject.Find("HealthPickup"));
        player.zapperAmmo = 0;
        game.At(Scenes.AmmoPickup - 1).Do("20 Horizontal=1");
        Assert.Equal(1, player.zapperAmmo);

        // The max ammo upgrade raises the cap to 5 and ammo from 1 to 3.
        game.At(Scenes.MaxAmmoUpgrade - 1).Do("20 Horizontal=1");
        Assert.Equal(5, player.maxZapperAmmo);
        Assert.Equal(3, player.zapperAmmo);
        Assert.Equal(1, player.upgradesFound);
        Assert.True(game.Heard("playerPowerPickup"));
        // The upgrade spawns a floating text that rises over 10 frames and is destroyed within 50
        // more.
        var text = GameObject.Find("AmmoText(Clone)");
        Assert.True(text.GetComponent<MeshRenderer>().enabled);
        var y = text.transform.position.y;
        game.Do("10");
        Assert.True(text.transform.position.y > y);
        game.Do("50");
        Assert.True(text == null);

        player.playerHealth = 5;
        // The secret is reached from its right side by walking left; it lifts both the health cap
        // and health from 5 to 6.
        game.At(Scenes.Secret + 1).Do("20 Horizontal=-1");
        Assert.Equal(6, player.maxPlayerHealth);
        Assert.Equal(6, player.playerHealth);
        Assert.Equal(2, player.upgradesFound);
        Assert.NotNull(GameObject.Find("HealthText(Clone)"));

        game.At(Scenes.HealthPickup - 1);
        player.zapperAmmo = 5;
        // Health stays at the new cap of 6 through this walk.
        game.Do("20 Horizontal=1");
        Assert.Equal(6, player.playerHealth);
        // Ammo set above the cap of 5 is brought back to 5 within one frame.
        player.zapperAmmo = 9;
        game.Do("1");
        Assert.Equal(5, player.zapperAmmo);
    }

    [Fact]
    public void TheRechargeStationRefillsATickAtATime()
    {
        var game = new Game("Main Scene");
        var player = Game.Player;
        player.playerHealth = 3;
        player.zapperAmmo = 2;
        // One frame on the station restores one point of health and one of ammo, and sets the
        // station Animator's Recharge bool.
        game.At(Scenes.RechargeStation).Do("1");
        Assert.Equal(4, player.playerHealth);
        Assert.Equal(3, player.zapperAmmo);
        Assert.True(game.Heard("rechargeStation"));
        Assert.True(Game.Get<Animator>("RechargeStation").GetBool("Recharge"));
        // The next tick needs 13 more frames: after 12 health is still 4, after one more it is 5.
        game.Do("12");
        Assert.Equal(4, player.playerHealth);
        game.Do("1");
        Assert.Equal(5, player.playerHealth);
        // Ammo stays at 3 while health rises on this tick, and rechargeStationEnd plays here.
        Assert.Equal(3, player.zapperAmmo);
        Assert.True(game.Heard("rechargeStationEnd"));
        game.Do("30");
        // Heard matches whole lines, so "sound rechargeStationEnd" does not count; no further
        // "sound rechargeStation" plays in 30 more frames.
        Assert.False(game.Heard("rechargeStation"));
    }
}
