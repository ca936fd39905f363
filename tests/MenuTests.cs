/*
 * Runs the main menu scene through Game to check the two splash fades, when the menu starts
 * accepting input, starting the game and quitting.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void SplashFadesBothScreensThenTheMenuStartsTheGame()
    {
        var game = new Game("Main Menu");
        var vfs = Game.Get<CanvasGroup>("VFS Screen");
        var logo = Game.Get<CanvasGroup>("CompanyLogo");
        // Each screen's CanvasGroup fades in to alpha 1 and back out to 0; the logo stays at 0
        // until the VFS screen is done.
        game.Until(() => vfs.alpha == 1);
        game.Until(() => vfs.alpha == 0);
        Assert.Equal(0, logo.alpha);
        game.Until(() => logo.alpha == 1);
        game.Until(() => logo.alpha == 0);
        Assert.NotNull(Game.Get<Image>("BlackScreen"));
        // Clearing printed output here means the later Heard only sees sounds played after the
        // black screen goes.
        game.Printed();
        game.Until(() => Game.Get<Image>("BlackScreen") == null);
        game.Do("1");
        Assert.True(game.Heard("bioroid"));
        Assert.True(Game.Get<MainMenu>("Menu").canStart);

        // After Pause, 69 frames pass before the start sound shows and one more before the main
        // scene loads, which the printed scene line and the player object confirm.
        game.Do("1 Pause", "69");
        Assert.Contains("sound startSound", game.Printed());
        Assert.Null(GameObject.Find("Main Lizard"));
        game.Do("1");
        Assert.Contains("scene Main Scene", game.Printed());
        Assert.NotNull(GameObject.Find("Main Lizard"));
    }

    [Fact]
    public void MenuIgnoresInputUntilTheSplashEndsThenReturnQuits()
    {
        var game = new Game("Main Menu");
        // Return and Pause during the splash neither quit nor start the game.
        game.Do("1 Return", "1 Pause", "100");
        Assert.False(Application.quitRequested);
        Assert.DoesNotContain("sound startSound", game.Printed());
        game.Until(() => Game.Get<MainMenu>("Menu").canStart);
        game.Do("1 Return");
        Assert.True(Application.quitRequested);
        Assert.Contains("quit", game.Printed());
    }
}
