/*
 * Runs each test on a fresh Game built from "Main Scene" and checks two enemies, the lunger and
 * the Gakko. Each test drives the game with Do, At and Until, then asserts on what the game shows:
 * velocities, positions, facing, Animator flags, which renderers are on, health, spawned clones
 * and the sound lines the game printed. Until returns how many frames it took, and one test checks
 * that count.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    /// <summary>
    /// Single throws unless exactly one Gakko is found, so any test that uses this needs the scene
    /// to hold one.
    /// </summary>
    static Gakko Gakko
    {
        get { return Object.FindObjectsOfType<Gakko>().Single(); }
    }

    static float VelocityX(Component enemy)
    {
        return enemy.GetComponent<Rigidbody2D>().velocity.x;
    }

    [Fact]
    public void TheLungerPatrolsTurningAtTheWallAndAtTheLedge()
    {
        var game = new Game("Main Scene");
        var lunger = Game.Lunger;
        // The lunger starts moving left at 1.5; the first sign flip of its x velocity marks its
        // turn at the wall.
        Assert.Equal(-1.5f, VelocityX(lunger));
        game.Until(() => VelocityX(lunger) > 0, 200);
        // After the turn its x lies 0.75 to 0.95 past Scenes.LowWall, and its x scale of -1 shows
        // the sprite was mirrored.
        Assert.InRange(lunger.transform.position.x, Scenes.LowWall + 0.25f + 0.5f, Scenes.LowWall + 0.25f + 0.7f);
        Assert.Equal(-1, lunger.transform.localScale.x);
        game.Until(() => VelocityX(lunger) < 0, 400);
        // The second turn comes 0.4 to 0.8 short of the ledge, with y still 0.5 to two places, so
        // the lunger never stepped off.
        Assert.InRange(lunger.transform.position.x, Scenes.Ledge - 0.8f, Scenes.Ledge - 0.4f);
        Assert.Equal(0.5f, lunger.transform.position.y, 2);
    }

    [Fact]
    public void TheLungerSeesThePlayerAlertsThenLunges()
    {
        var game = new Game("Main Scene");
        var lunger = Game.Lunger;
        var alert = lunger.transform.FindChild("Sprite").GetComponent<Animator>();
        // Alert is still false at Scenes.Lunger - 5; from Scenes.Lunger - 3.5 it must become true
        // within a limit of 3, the alert sound must be printed, and the speed stays at the patrol
        // value.
        game.At(Scenes.Lunger - 5);
        Assert.False(alert.GetBool("Alert"));
        game.At(Scenes.Lunger - 3.5f);
        game.Until(() => alert.GetBool("Alert"), 3);
        Assert.Contains(game.Printed(), line => line.StartsWith("sound lungerAlert"));
        Assert.Equal(-1.5f, VelocityX(lunger));
        // After Do("26") Charging is set and the speed is 5 to the left; after Do("30") Charging
        // is cleared again.
        game.Do("26");
        Assert.True(alert.GetBool("Charging"));
        Assert.Equal(-5, VelocityX(lunger));
        game.Do("30");
        Assert.False(alert.GetBool("Charging"));
    }

    [Fact]
    public void ShotsAndDashesHurtTheLungerWithAHitFlashUntilItDiesAndDrops()
    {
        var game = new Game("Main Scene");
        var lunger = Game.Lunger;
        var sprite = lunger.transform.FindChild("Sprite").GetComponent<SpriteRenderer>();
        var hit = lunger.transform.FindChild("SpriteHit").GetComponent<SpriteRenderer>();
        Game.Player.canBeHurt = false;
        game.Do("1 Keypad1").At(Scenes.Lunger - 3);
        game.Do("1 Action");
        game.Until(() => lunger.health < 4, 20);
        // One shot takes health from 4 to 3. During the flash the normal sprite is off and
        // SpriteHit is on, and Do("11") swaps them back.
        Assert.Equal(3, lunger.health);
        Assert.False(sprite.enabled);
        Assert.True(hit.enabled);
        Assert.True(game.Heard("lungerHurt"));
        game.Do("11");
        Assert.True(sprite.enabled);
        Assert.False(hit.enabled);
        game.Do("1 Keypad3", "1 SwapRight").At(lunger.transform.position.x - 2.5f);
        game.Do("1 Action");
        game.Until(() => lunger.health < 3, 20);
        // After Keypad3 and SwapRight, one Action takes health from 3 to 1, a loss of 2; one more
        // SwapRight and Action then kills the lunger.
        Assert.Equal(1, lunger.health);
        game.Do("20", "1 SwapRight", "1 Action");
        game.Until(() => lunger.dead, 20);
        Assert.Contains(game.Printed(), line => line.StartsWith("sound lungerDeath"));
        // Either drop name passes. After Do("26") the lunger compares equal to null, which is how
        // a destroyed Unity object reads.
        Assert.Contains(Object.FindObjectsOfType<Rigidbody2D>(), b => b.name == "HealthDrop(Clone)" || b.name == "AmmoDrop(Clone)");
        game.Do("26");
        Assert.True(lunger == null);
    }

    [Fact]
    public void TheGakkoFacesThePlayerAndAlternatesItsShotsOnItsCooldown()
    {
        var game = new Game("Main Scene");
        var gakko = Gakko;
        // A y angle of 180 with horizontalShot left of the body means the Gakko faces left at the
        // start.
        Assert.Equal(180, gakko.transform.localEulerAngles.y, 1);
        Assert.True(gakko.horizontalShot.position.x < gakko.transform.position.x);
        var shots = gakko.transform.FindChild("Sprite").GetComponent<Animator>();
        // The test first waits until no bullet clone exists, then for one to appear, so `first` is
        // a newly fired shot.
        game.Until(() => GameObject.Find("GakkoBullet(Clone)") == null, 150);
        game.Until(() => GameObject.Find("GakkoBullet(Clone)") != null, 100);
        var first = GameObject.Find("GakkoBullet(Clone)").transform;
        Assert.True(first.right.x < 0 && first.right.y > 0.4f);
        Assert.Contains(game.Printed(), line => line.StartsWith("sound gakkoShoot"));
        // The flat shot, with |right.y| under 0.01, must come 74 to 76 frames after the first
        // angled one, with SideShot set.
        var frames = game.Until(() => Object.FindObjectsOfType<GakkoBullet>().Any(b => Mathf.Abs(b.transform.right.y) < 0.01f), 100);
        Assert.InRange(frames, 74, 76);
        Assert.True(shots.GetBool("SideShot"));

        game.At(Scenes.Gakko + 2);
        // After At(Scenes.Gakko + 2) the angle is 0 and horizontalShot lies to the right, so the
        // Gakko has turned around.
        Assert.Equal(0, gakko.transform.localEulerAngles.y, 1);
        Assert.True(gakko.horizontalShot.position.x > gakko.transform.position.x);
    }

    [Fact]
    public void GakkoBulletsStopOnTilesAndLeaveTheirEndEffect()
    {
        var game = new Game("Main Scene");
        game.Until(() => Object.FindObjectsOfType<GakkoBullet>().Any(b => Mathf.Abs(b.transform.right.y) < 0.01f), 200);
        // Single fails if two flat shots are live at once.
        var bullet = Object.FindObjectsOfType<GakkoBullet>().Single(b => Mathf.Abs(b.transform.right.y) < 0.01f);
        game.Until(() => bullet == null, 30);
        Assert.NotNull(GameObject.Find("gakkoBulletEnd(Clone)"));
        // The end effect must appear at an x beyond Scenes.GakkoWall.
        Assert.True(Game.Get<Transform>("gakkoBulletEnd(Clone)").position.x > Scenes.GakkoWall);
    }

    [Fact]
    public void ShotsHurtTheGakkoUntilItDies()
    {
        var game = new Game("Main Scene");
        var gakko = Gakko;
        Game.Player.canBeHurt = false;
        game.Do("1 Keypad1").At(Scenes.GakkoWall + 0.7f);
        game.Do("1 Action");
        game.Until(() => gakko.health < 3, 10);
        // One shot takes health from 3 to 2 and prints gakkoHurt. Do("20", "26 Action") then kills
        // the Gakko, and Do("26") leaves it reading as null.
        Assert.Equal(2, gakko.health);
        Assert.Contains(game.Printed(), line => line.StartsWith("sound gakkoHurt"));
        game.Do("20", "26 Action");
        game.Until(() => gakko.dead, 10);
        Assert.Contains(game.Printed(), line => line.StartsWith("sound gakkoDeath"));
        game.Do("26");
        Assert.True(gakko == null);
    }
}
