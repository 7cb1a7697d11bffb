/*
 * Tests that game-over scoring, the high score and the sound and jump-preview settings are shown
 * on screen and kept in the PlayerPrefs file, with each new TestGame on the same file reading the
 * settings back like a restart.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SettingsTests
{
    /// <summary>
    /// Sets the score fields only after StartEmpty, then kills the player and returns the screen
    /// after two seconds of game over.
    /// </summary>
    static string GameOverWith(TestGame game, int stars, float starBonus, float timeBonus, float levelBonus)
    {
        game.StartEmpty();
        var score = GlobalData.MyScore;
        score.Star = stars;
        score.StarBonus = starBonus;
        score.TimeBonus = timeBonus;
        score.LevelBonus = levelBonus;
        GlobalData.GamePlay.Die();
        return game.Run("wait 2");
    }

    [Fact]
    public void GameOverCountsPointsAndKeepsAStrictlyHigherRecord()
    {
        var game = new TestGame();
        string screen = GameOverWith(game, 4, 150, 600.9f, 500);
        Assert.Contains("text StarCountText: 4", screen);
        Assert.Contains("text StarBonusText: 150", screen);
        // 600.9 is shown as 600, so the fraction of the time bonus is dropped.
        Assert.Contains("text TimeBonusText: 600", screen);
        Assert.Contains("text PointsText: 1550", screen);
        Assert.Contains("text PointsShadow: 1550", screen);
        Assert.Contains("text NewRecord: NEW RECORD", screen);
        Assert.Contains("text RecordText: 1550", screen);
        Assert.Equal(1550, PlayerPrefs.GetInt("Highscore"));

        // Same prefs file, so the stored record of 1550 is read back.
        var again = new TestGame(2, game.Prefs);
        Assert.Equal(1550, GlobalData.MySettings.Highscore);
        // The same values without the fraction score 1550 again, which only equals the record, so
        // no new record is announced.
        screen = GameOverWith(again, 4, 150, 600, 500);
        Assert.DoesNotContain("NewRecord", screen);
        Assert.Contains("text RecordText: 1550", screen);
    }

    [Fact]
    public void SoundToggleIsKeptInvertedAndSilencesEverything()
    {
        var game = new TestGame();
        Assert.Contains("toggle SoundToggle: off", game.Run("click sound"));
        // The toggle shows off while the stored value is 1: the flag is kept inverted.
        Assert.Equal(1, PlayerPrefs.GetInt("SoundOn"));
        game.Run("click preview");

        var again = new TestGame(1, game.Prefs);
        string screen = again.Host.View();
        Assert.Contains("toggle SoundToggle: off", screen);
        Assert.Contains("toggle JumpPreviewToggle: on", screen);
        Assert.DoesNotContain("played", screen);
        Assert.DoesNotContain("played", again.Run("click start"));
        GlobalData.GamePlay.Die();
        Assert.DoesNotContain("played", again.Run("wait 2"));
        Assert.Contains("toggle SoundToggle: on", again.Run("click exit", "click sound"));
        Assert.Equal(0, PlayerPrefs.GetInt("SoundOn"));
        // Clicking sound again stores 0 and turns sounds back on.
        Assert.Contains("played Button, Sector", again.Run("click start"));
    }

    [Fact]
    public void SettingsReadStoredValuesAndWriteOnlyChanges()
    {
        string prefs = Path.GetTempFileName();
        File.WriteAllText(prefs, "SoundOn=1\nJumpPreview=1\n");
        PlayerPrefs.FilePath = prefs;
        var settings = new Settings();
        Assert.False(settings.SoundOn);
        Assert.True(settings.JumpPreview);
        Assert.Equal(0, settings.Highscore);
        // Reading a missing key gives 0 and does not write it.
        Assert.DoesNotContain("Highscore", File.ReadAllText(prefs));

        settings.SoundOn = true;
        // Setting SoundOn to true stores 0, the inverted form.
        Assert.Equal(0, PlayerPrefs.GetInt("SoundOn"));
        settings.Highscore = 10;
        settings.Highscore = 10;
        Assert.Contains("Highscore=10", File.ReadAllText(prefs));
        settings.JumpPreview = false;
        // A fresh Settings reads false, so the change was written to the file.
        Assert.False(new Settings().JumpPreview);
    }
}
