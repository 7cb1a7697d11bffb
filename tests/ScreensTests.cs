/*
 * Walks the screens through clicks, keys and window events and checks the resulting screen text,
 * states and time scale: the menu and its about, rate and quit paths, starting level 1, pausing,
 * deactivating, and death leading to game over and back into play or to the menu.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreensTests
{
    [Fact]
    public void StartShowsTheMenuWithMusicAndAds()
    {
        var game = new TestGame();
        string screen = game.Host.View();
        Assert.Contains("state Menu", screen);
        Assert.Contains("text Title:", screen);
        Assert.Contains("played MenuMusic", screen);
        Assert.Contains("ads shown", screen);
        // On the menu the gameplay and game-over objects are inactive.
        Assert.False(game.Host.Scene.Gameplay.activeSelf);
        Assert.False(game.Host.Scene.GameOverCanvas.activeInHierarchy);
    }

    [Fact]
    public void AboutBackAndQuit()
    {
        var game = new TestGame();
        Assert.Contains("text AboutText: ABOUT", game.Run("click about"));
        // Escape on About returns to the menu; escape on the menu quits.
        Assert.Contains("text Title:", game.Run("key escape"));
        Assert.False(Application.HasQuit);
        Assert.Contains("quit", game.Run("key escape"));
        Assert.True(Application.HasQuit);
    }

    [Fact]
    public void RateRaisesARateRequest()
    {
        Assert.Contains("rate request", new TestGame().Run("click rate"));
    }

    [Fact]
    public void StartGameBuildsLevelOne()
    {
        var game = new TestGame();
        string screen = game.Run("click start");
        Assert.Contains("state Gameplay Play", screen);
        Assert.Contains("ads hidden", screen);
        Assert.Contains("played MenuMusic, Button, Sector", screen);
        Assert.Contains("text StarCountHud: 0", screen);
        Assert.Contains("text SectorNumber: 1", screen);
        Assert.NotNull(RenderSettings.skybox);
        Assert.Single(GameObject.FindGameObjectsWithTag("OnceParticle"), p => p.name == "StartPortal(Clone)");
        var modules = TestGame.Live<SectorModule>().OrderBy(m => m.transform.position.y).ToArray();
        // Level 1 stacks six early modules 12 apart from height 28, each with stars.
        Assert.Equal(new float[] { 28, 40, 52, 64, 76, 88 }, modules.Select(m => m.transform.position.y));
        var early = new[] { "em_Column", "em_laser", "em_minefield", "em_sparkRandom" };
        Assert.All(modules, m => Assert.Contains(m.GetType().Name, early));
        Assert.All(modules, m => Assert.NotEmpty(m.GetComponentsInChildren<StarCollect>()));

        screen = game.Run("wait 2.5");
        // After 2.5 s the time HUD reads 2 and the sector number is hidden.
        Assert.Contains("text TimeHud: 2", screen);
        Assert.DoesNotContain("SectorNumber", screen);
    }

    [Fact]
    public void PauseStopsTimeAndResumes()
    {
        var game = new TestGame();
        game.StartEmpty();
        // Moving the cloud to the origin starts its hum, so the pause can be seen to stop it.
        GlobalData.GamePlay.DeathPart.transform.position = Vector3.zero;
        Assert.Contains("Nebula", game.Run("wait 1"));
        var nebula = GlobalData.MySoundLogic.Nebula.GetComponent<AudioSource>();

        string screen = game.Run("key escape");
        Assert.Contains("text PauseText: PAUSE", screen);
        Assert.Contains("ads shown", screen);
        Assert.Equal(GamePlayState.Pause, GlobalData.GamePlay.State);
        Assert.Equal(0, Time.timeScale);
        Assert.False(nebula.isPlaying);
        string time = GlobalData.GamePlay.TimeHud.text;
        game.Run("wait 2");
        // The time HUD does not advance while paused.
        Assert.Equal(time, GlobalData.GamePlay.TimeHud.text);

        screen = game.Run("click pause");
        Assert.Contains("ads hidden", screen);
        Assert.Equal(GamePlayState.Play, GlobalData.GamePlay.State);
        Assert.Equal(1, Time.timeScale);
        // The first press after resuming draws no input line; the next one does.
        Assert.DoesNotContain("input line", game.Run("press 100 400", "move 300 400"));
        game.Run("release");
        Assert.Contains("input line (100, 400) to (300, 400)", game.Run("press 100 400", "move 300 400"));
        game.Run("release");

        game.Run("click pause");
        // Quitting from pause goes to the menu and restores the time scale.
        Assert.Contains("state Menu", game.Run("click quit"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void DeactivatePausesLivePlayOnly()
    {
        var game = new TestGame();
        // On the menu deactivating leaves time running.
        game.Run("deactivate");
        Assert.Equal(1, Time.timeScale);
        game.StartEmpty();
        Assert.Contains("text PauseText: PAUSE", game.Run("deactivate"));
        Assert.Equal(GamePlayState.Pause, GlobalData.GamePlay.State);
        game.Run("click pause");
        GlobalData.GamePlay.Die();
        // After death deactivating no longer pauses.
        game.Run("deactivate");
        Assert.Equal(GamePlayState.Dead, GlobalData.GamePlay.State);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void DeathLeadsToGameOverThenNewGameOrMenu()
    {
        var game = new TestGame();
        game.StartEmpty();
        // Placing the cloud on the player kills; exactly one DieLogic exists.
        GlobalData.GamePlay.DeathPart.transform.position = game.Player.transform.position;
        string screen = game.Run("wait 0.1");
        Assert.Contains("Die", screen);
        Assert.Single(GameObject.FindObjectsOfType<DieLogic>());
        screen = game.Run("wait 2");
        Assert.Contains("state GameOver", screen);
        Assert.Contains("GameOverMusic", screen);
        Assert.Contains("text SectorText: LEVEL 1", screen);
        foreach (var text in new[] { "StarCountText", "TimeCountText", "StarBonusText", "TimeBonusText", "PointsText", "PointsShadow", "RecordText" })
            Assert.Contains("text " + text + ":", screen);

        screen = game.Run("click newgame");
        Assert.Contains("state Gameplay Play", screen);
        // A new game restarts at level 1.
        Assert.Equal(1, GlobalData.GamePlay.Level);
        GlobalData.GamePlay.Die();
        game.Run("wait 2");
        // Escape on the game-over screen and its exit button both go to the menu.
        Assert.Contains("state Menu", game.Run("key escape"));
        game.Run("click start");
        GlobalData.GamePlay.Die();
        game.Run("wait 2");
        Assert.Contains("state Menu", game.Run("click exit"));
    }
}
