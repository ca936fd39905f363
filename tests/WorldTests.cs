/*
 * Plays the platformer's "Main Scene" through the Game harness, feeding scripted input and
 * checking the scene's visible state. The tests cover doors opened by shots, a secret area, a
 * sign, the health and ammo HUD, the camera, the pause and end screens, and the developer keys.
 * Input strings give a frame count, optionally with a key held or an axis value. At places the
 * player at a position relative to the marks in Scenes.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class WorldTests
{
    /// <summary>
    /// A door counts as shut while the BoxCollider2D on its DoorColliderMiddle child is enabled.
    /// </summary>
    static bool DoorShut(string button)
    {
        return GameObject.Find(button).transform.FindChild("DoorColliderMiddle").GetComponent<BoxCollider2D>().enabled;
    }

    [Fact]
    public void ShotsOpenDoorsAndOnlyMegaShotsOpenMegaDoors()
    {
        var game = new Game("Main Scene");
        var player = Game.Player;
        // Keypad1 is the developer key that unlocks shooting, including the mega shot that this
        // door needs.
        game.Do("1 Keypad1").At(Scenes.MegaDoor - 2);
        // A one-frame tap gives a plain shot: the door stays shut, and after 20 frames no bullet
        // clone is left in the scene.
        game.Do("1 Action", "20");
        Assert.True(DoorShut("MegaDoorButton"));
        Assert.Null(GameObject.Find("zapperBullet(Clone)"));
        // Holding Action for 26 frames gives the mega shot, which opens the door, plays the button
        // sound and sets the button's Activate flag.
        game.Do("26 Action", "20");
        Assert.False(DoorShut("MegaDoorButton"));
        Assert.True(game.Heard("buttonHit"));
        Assert.True(Game.Get<Animator>("MegaDoorButton").GetBool("Activate"));

        game.At(Scenes.Door - 2).Do("60 Horizontal=1");
        // After walking right from two units before the door, the player stands just over half a
        // unit short of it, so the shut door blocks the way.
        Assert.InRange(player.transform.position.x, Scenes.Door - 0.56f, Scenes.Door - 0.54f);
        game.Do("1 Action", "20");
        Assert.False(DoorShut("DoorButton"));
        game.Do("30 Horizontal=1");
        Assert.True(player.transform.position.x > Scenes.Door + 1);
    }

    [Fact]
    public void ASecretShowsItsUpgradeOnlyWhileTheSecretColliderIsInside()
    {
        var game = new Game("Main Scene");
        var overlay = Game.Get<SpriteRenderer>("SecretOverlay");
        var upgrade = Game.Get<SpriteRenderer>("MaxHealthUpgrade");
        Assert.False(overlay.enabled);
        Assert.False(upgrade.enabled);
        // Just past the secret's mark both sprites show, and further on they hide again, so they
        // follow the collider's presence rather than staying revealed.
        game.At(Scenes.Secret + 0.8f);
        Assert.True(overlay.enabled);
        Assert.True(upgrade.enabled);
        game.At(Scenes.Secret + 3);
        Assert.False(overlay.enabled);
        Assert.False(upgrade.enabled);
    }

    [Fact]
    public void ASignShowsItsTextRisesAndGoes()
    {
        var game = new Game("Main Scene");
        var sign = GameObject.Find("Sign");
        Assert.False(sign.GetComponent<MeshRenderer>().enabled);
        game.At(Scenes.Sign);
        Assert.True(sign.GetComponent<MeshRenderer>().enabled);
        Assert.Equal("Hold Stick against a wall, then Jump", sign.GetComponent<TextMesh>().text);
        Assert.Equal(TextAlignment.Center, sign.GetComponent<TextMesh>().alignment);
        game.Do("30");
        Assert.True(sign.transform.position.y > 1.3f);
        game.Do("120");
        // A destroyed Unity object compares equal to null through Unity's == overload while the C#
        // reference is still set, so this check uses == instead of Assert.Null.
        Assert.True(sign == null);
    }

    [Fact]
    public void TheHudKeepsTheHeartsAndShowsAmmoOnceMegaShootIsUnlocked()
    {
        var game = new Game("Main Scene");
        var player = Game.Player;
        var bar = GameObject.Find("HealthBar").transform;
        Assert.Equal(5, bar.GetComponentsInChildren<FullHealthSprite>().Length);
        // With health 3 of a maximum of 6, the bar rebuilds within two frames into three full and
        // three empty hearts between the Top and Bottom pieces, with an empty heart first after
        // Top.
        player.playerHealth = 3;
        player.maxPlayerHealth = 6;
        game.Do("2");
        Assert.Equal(3, bar.GetComponentsInChildren<FullHealthSprite>().Length);
        Assert.Equal(3, bar.GetComponentsInChildren<EmptyHealthSprite>().Length);
        Assert.Equal("Top", bar.GetChild(0).name);
        Assert.Equal("EmptyHeart(Clone)", bar.GetChild(1).name);
        Assert.Equal("Bottom", bar.GetChild(bar.childCount - 1).name);

        var ammo = Game.Get<PlayerUI>("PlayerUI").onScreenAmmoText;
        Assert.False(ammo.enabled);
        // The ammo text stays hidden until the mega shot is unlocked, then shows a count of 3.
        game.Do("1 Keypad1", "1");
        Assert.True(ammo.enabled);
        Assert.Equal("3", ammo.text);
    }

    [Fact]
    public void TheCameraFollowsThePlayerSnappedToWholePixels()
    {
        var game = new Game("Main Scene");
        game.Do("7 Horizontal=1", "2");
        var camera = GameObject.Find("Main Camera").transform.position;
        var player = Game.Player.transform.position;
        // The camera snaps to a 1/36-unit grid: for example, a player at x = 1.01 gives 36.36 ×
        // 1/36 rounded to 36/36 = 1.0. NotEqual makes sure the rounding actually took effect.
        Assert.Equal(Mathf.Round(player.x * 36) / 36, camera.x);
        Assert.NotEqual(player.x, camera.x);
        Assert.Equal(-10, camera.z);
    }

    [Fact]
    public void PauseFreezesTimeAndShowsTheInfoThenTheControlsAndReturnGoesToTheMenu()
    {
        var game = new Game("Main Scene");
        var player = Game.Player;
        var pause = Game.Get<PauseScreen>("Pause Screen");
        // After one frame of Pause, time stops and the info screen and the NoiseAndGrain effect
        // show. The "???" text marks the stick power as still locked.
        game.Do("1 Keypad1", "1 Pause", "1");
        Assert.Equal(0, Time.timeScale);
        Assert.True(pause.GetComponent<Image>().enabled);
        Assert.True(Game.Get<NoiseAndGrain>("Main Camera").enabled);
        Assert.Equal("Current Health:\n5/5", pause.healthText.text);
        Assert.Equal("Upgrades Found:\n0/2", pause.upgradesFoundText.text);
        Assert.Equal("AT-15 \"Zapper\"", pause.shootUnlocked.text);
        Assert.Equal("???", pause.stickUnlocked.text);
        // With time stopped, 20 frames of input leave the player in place.
        var x = player.transform.position.x;
        game.Do("20 Horizontal=1");
        Assert.Equal(x, player.transform.position.x);

        // SwapLeft switches the pause screen to the controls page, hiding the info text and
        // playing the menu click.
        game.Do("1 SwapLeft");
        Assert.True(pause.controlScreen.enabled);
        Assert.False(pause.healthText.enabled);
        Assert.True(game.Heard("menuClick"));
        game.Do("1 Pause", "1");
        Assert.False(pause.controlScreen.enabled);
        Assert.Equal(1, Time.timeScale);
        // Pausing again and pressing Return sets quiting and loads the Main Menu, which the
        // harness reports in its printed output.
        game.Do("1 Pause", "1 Return");
        Assert.True(pause.quiting);
        Assert.Contains("scene Main Menu", game.Printed());
    }

    [Fact]
    public void TheEndShowsTheStatsThenTheCreditsThenQuits()
    {
        var game = new Game("Main Scene");
        var pause = Game.Get<PauseScreen>("Pause Screen");
        // Reaching the end mark pauses the player and stops time. The stats include the upgrade
        // count and the elapsed game time.
        game.Do("60").At(Scenes.GameEnd).Do("1");
        Assert.True(Game.Player.paused);
        Assert.Equal(0, Time.timeScale);
        Assert.True(pause.statsScreen.enabled);
        Assert.Contains("Secret Upgrades Found: 0/2\nGame Time: 00:01", pause.statsScreenText.text);
        // The first Pause swaps the stats for the credits without quitting, and a Pause after one
        // more frame requests the quit.
        game.Do("1 Pause");
        Assert.True(pause.creditsScreen.enabled);
        Assert.False(pause.statsScreen.enabled);
        Assert.False(Application.quitRequested);
        game.Do("1", "1 Pause");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void DeveloperKeysRestoreHealthAndUnlockThePowers()
    {
        var game = new Game("Main Scene");
        var player = Game.Player;
        player.playerHealth = 1;
        // The O key refills health to the maximum of 5.
        game.Do("1 O");
        Assert.Equal(5, player.playerHealth);
        game.Do("1 Keypad1", "1 Keypad2", "1 Keypad3");
        Assert.True(player.shootUnlocked && player.megaShootUnlocked && player.stickUnlocked && player.dashUnlocked);
        // Mega shoot is a flag only: unlockedPowers lists shoot, stick and dash in the order they
        // were unlocked.
        Assert.Equal(new[] { PowerType.Shoot, PowerType.Stick, PowerType.Dash }, player.unlockedPowers);
    }
}
