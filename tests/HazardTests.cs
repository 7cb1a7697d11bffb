/*
 * Drives each hazard through a scripted TestGame and checks, by game state, returned screen text
 * and live objects, when it kills the player and when it does not. Each test calls StartEmpty,
 * places prefab clones at (0, y, z) with TestGame.Place, advances time with "wait" commands and
 * reads GlobalData, which the tests share with the running game. Heights near 18.5 are used where
 * a hazard must touch the player at once. Test-wide timings such as the 0.2 to 0.6 second blast
 * window and the five second jump limit come from these waits.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class HazardTests
{
    /// <summary>
    /// Projects a world point in the x = 0 plane through the main camera, so taps follow the camera
    /// wherever it is and whatever the window size; it returns the screen text of that step.
    /// </summary>
    static string TapAt(TestGame game, float y, float z)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(new Vector3(0, y, z));
        return game.Run(string.Format("tap {0} {1}", p.x, p.y));
    }

    [Fact]
    public void AColumnMovingInKillsThePlayer()
    {
        var game = new TestGame();
        game.StartEmpty();
        // Placed at height 19 in the middle, the column has moved to one side after the next wait.
        var column = TestGame.Place(TestGame.Prefab<em_Column>(m => m.ColumnObject), 19, 0);
        game.Run("wait 0.1");
        // Math.Sign picks the side the column went to, so the jump heads 3.5 toward it and into
        // its path.
        TapAt(game, 18, Math.Sign(column.transform.position.z) * 3.5f);
        game.Run("wait 0.5");
        // Half a second in, the column has not reached the player yet.
        Assert.Equal(GamePlayState.Play, GlobalData.GamePlay.State);
        string screen = game.Run("wait 1.5");
        Assert.Contains("Die", screen);
        Assert.Equal(GamePlayState.Dead, GlobalData.GamePlay.State);
        // On death the player object is deactivated, not destroyed.
        Assert.False(game.Player.activeSelf);
        // About two seconds after the death the game state switches to GameOver.
        Assert.Contains("state GameOver", game.Run("wait 2"));
    }

    [Fact]
    public void ALaserBeamAndASparkKillOnContact()
    {
        var game = new TestGame();
        game.StartEmpty();
        var laser = TestGame.Place(TestGame.Prefab<em_laser>(m => m.LaserObject), 19, 0).GetComponent<LaserLogic>();
        // The beam spans z from -5.5 to 5.5 at height 19, crossing the player's column.
        laser.SetPosition(new Vector3(0, 0, -5.5f), new Vector3(0, 0, 5.5f));
        Assert.Contains("Die", game.Run("wait 0.1"));

        // A fresh game is started so the spark is checked on a living player.
        game = new TestGame();
        game.StartEmpty();
        TestGame.Place(TestGame.Prefab<em_sparkRandom>(m => m.SparkObject[0]), 18.5f, 0);
        Assert.Contains("Die", game.Run("wait 0.1"));
    }

    [Fact]
    public void AMineWakesNearThePlayerHomesInAndItsBlastKills()
    {
        var game = new TestGame();
        game.StartEmpty();
        // Height 26 is out of the mine's wake range, so for half a second it stays where it was
        // put and keeps its idle rotation speed of 5.
        var far = TestGame.Place(TestGame.Prefab<em_minefield>(m => m.MineObject), 26, 3);
        game.Run("wait 0.5");
        Assert.Equal(new Vector3(0, 26, 3), far.transform.position);
        Assert.Equal(5, far.GetComponent<SparkRotation>().RotationSpeed);

        // At 21.5 the mine wakes within 0.1 s: it plays "Mine", spins at 40, starts its particles
        // and moves down toward the player.
        var near = TestGame.Place(TestGame.Prefab<em_minefield>(m => m.MineObject), 21.5f, 0);
        string screen = game.Run("wait 0.1");
        Assert.Contains("Mine", screen);
        Assert.Equal(40, near.GetComponent<SparkRotation>().RotationSpeed);
        Assert.True(near.transform.position.y < 21.5f);
        Assert.True(near.GetComponentInChildren<ParticleSystem>().IsAlive());
        screen = game.Run("wait 1");
        // A destroyed object compares equal to null, so this shows the mine is gone once it blew
        // up.
        Assert.True(near == null);
        Assert.Contains("Explosion", screen);
        Assert.Contains("Die", screen);
    }

    [Fact]
    public void AMineBlastKillsOnlyBetweenPointTwoAndPointSixSeconds()
    {
        var game = new TestGame();
        game.StartEmpty();
        // The blast is the Explosion prefab held by the mine prefab's MineLogic, placed alone
        // without a mine.
        var explosion = TestGame.Prefab<em_minefield>(m => m.MineObject).GetComponent<MineLogic>().Explosion;
        // This blast at 30 is too far away to matter; only the one at 18.5 reaches the player.
        TestGame.Place(explosion, 30, 0);
        TestGame.Place(explosion, 18.5f, 0);
        game.Run("wait 0.1");
        Assert.Equal(GamePlayState.Play, GlobalData.GamePlay.State);
        // At 0.3 s the blast at 18.5 has killed, though at 0.1 s it had not: it kills only from
        // 0.2 s on.
        game.Run("wait 0.2");
        Assert.Equal(GamePlayState.Dead, GlobalData.GamePlay.State);

        // Two seconds after death the GameOver screen is up, and "newgame" restarts;
        // Sector.Destroy then removes the new level's modules so only the blast acts.
        game.Run("wait 2", "click newgame");
        GlobalData.GamePlay.Sector.Destroy();
        var late = TestGame.Place(explosion, 30, 0);
        game.Run("wait 0.65");
        // After 0.65 s the late blast is past its killing window, so moving it onto the player
        // leaves the state at Play.
        late.transform.position = new Vector3(0, 18.5f, 0);
        game.Run("wait 0.1");
        Assert.Equal(GamePlayState.Play, GlobalData.GamePlay.State);
    }

    [Fact]
    public void RocksAreWarnedDropAndKillOrBreak()
    {
        var game = new TestGame();
        game.StartEmpty();
        game.Run("wait 5.5");
        // The warning shows between 5.5 and 6.5 seconds into play.
        string screen = game.Run("wait 1");
        Assert.Contains("RockWarning", screen);
        // The texture's rectangle starts at y 0, the top of the GUI space.
        Assert.Matches(@"gui texture \([\d.]+, 0, [\d.]+, [\d.]+\) RockWarning", screen);
        game.Run("wait 1.5");
        // After the warning a single object tagged Rock exists.
        var rock = Assert.Single(GameObject.FindGameObjectsWithTag("Rock"));
        float y = rock.transform.position.y;
        game.Run("wait 0.5");
        // The rock falls 8 units in 0.5 s, 16 units a second, checked to one decimal.
        Assert.Equal(y - 8, rock.transform.position.y, 1);

        var spark = TestGame.Prefab<em_sparkRandom>(m => m.SparkObject[0]);
        TestGame.Place(spark, 25, 3);
        // One rock is dropped two units above a spark, another 11 above the death cloud; within
        // 0.3 s both are gone with an explosion.
        var onSpark = TestGame.Place(GlobalData.GamePlay.Rock.Rock, 27, 3);
        var onCloud = TestGame.Place(GlobalData.GamePlay.Rock.Rock, GlobalData.GamePlay.DeathPart.transform.position.y + 11, 0);
        screen = game.Run("wait 0.3");
        Assert.True(onSpark == null);
        Assert.True(onCloud == null);
        Assert.Contains("Explosion", screen);

        // A rock at 20.5 falls onto the player and kills.
        TestGame.Place(GlobalData.GamePlay.Rock.Rock, 20.5f, 0);
        Assert.Contains("Die", game.Run("wait 0.3"));
    }

    [Fact]
    public void TheCloudHumsNearbyRisesFasterAboveAHundredAndKills()
    {
        var game = new TestGame();
        game.StartEmpty();
        var cloud = GlobalData.GamePlay.DeathPart.transform;
        float start = cloud.position.y;
        Assert.DoesNotContain("Nebula", game.Run("wait 1"));
        // Far from the player the cloud rises 1.5 units a second and its "Nebula" sound stays off.
        Assert.Equal(start + 1.5f, cloud.position.y, 1);

        // With the player at 120, above a hundred, the cloud rises 5 units in 0.5 s, ten a second.
        game.Player.transform.position = new Vector3(0, 120, 0);
        float before = cloud.position.y;
        game.Run("wait 0.5");
        Assert.Equal(before + 5, cloud.position.y, 1);

        game.Player.transform.position = new Vector3(0, 18, 0);
        // Moving the cloud to 5, 13 below the player, starts its sound at once and kills within 3
        // s.
        cloud.position = new Vector3(0, 5, 0);
        Assert.Contains("Nebula", game.Run("wait 0.1"));
        Assert.Contains("Die", game.Run("wait 3"));
    }

    [Fact]
    public void AJumpStuckForOverFiveSecondsKills()
    {
        var game = new TestGame();
        game.StartEmpty();
        // Far enough to the side to be allowed, but its apex lies under the ledge the player stands on.
        Assert.Contains("Jump", TapAt(game, 15, 3));
        // Still alive after 4.5 s, the stuck player dies before 5.5 s.
        game.Run("wait 4.5");
        Assert.Equal(GamePlayState.Play, GlobalData.GamePlay.State);
        Assert.Contains("Die", game.Run("wait 1"));
    }

    [Fact]
    public void StarsCountWithAStreakBonus()
    {
        var game = new TestGame();
        game.StartEmpty();
        // The star prefab is held by the column module prefab.
        var star = TestGame.Prefab<em_Column>(m => m.StarObject);
        var first = TestGame.Place(star, 18.5f, 0);
        string screen = game.Run("wait 0.1");
        Assert.True(first == null);
        Assert.Contains("Coin", screen);
        Assert.Contains("text StarCountHud: 1", screen);
        // Collecting spawns a StarParticle clone tagged OnceParticle.
        Assert.Contains(GameObject.FindGameObjectsWithTag("OnceParticle"), p => p.name == "StarParticle(Clone)");

        game.Run("wait 1");
        // A second star one second after the first keeps the streak, so it adds a bonus of 18.75.
        TestGame.Place(star, 18.5f, 0);
        Assert.Contains("text StarCountHud: 2", game.Run("wait 0.1"));
        Assert.Equal(18.75f, GlobalData.MyScore.StarBonus);
    }

    [Fact]
    public void TheExitPortalStartsTheNextLevel()
    {
        var game = new TestGame();
        // Starts level 1 and leaves a stone, a jump and a defence line behind, all of which must
        // be cleared by the level change.
        game.Run("click start", "tap 240 300", "wait 1", "press 100 400", "move 300 400", "release");
        TestGame.Place(GlobalData.GamePlay.Rock.Rock, 60, 0);
        var oldModules = TestGame.Live<SectorModule>();
        float secondsLeft = GlobalData.MyScore.TimeLevel;
        // Height 96.5 lies above the last module at 88 and reaches the exit portal.
        game.Player.transform.position = new Vector3(0, 96.5f, 0);
        string screen = game.Run("wait 0.1");
        Assert.Contains("Warp", screen);
        Assert.Contains("text SectorNumber: 2", screen);
        Assert.Equal(2, GlobalData.GamePlay.Level);
        // Every old module is destroyed and six new ones are built; lines, rocks and stones are
        // gone and only the new StartPortal particle remains.
        Assert.All(oldModules, m => Assert.True(m == null));
        Assert.Equal(6, TestGame.Live<SectorModule>().Length);
        Assert.Empty(GameObject.FindGameObjectsWithTag("DefLine"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Rock"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Platform"));
        Assert.All(GameObject.FindGameObjectsWithTag("OnceParticle"), p => Assert.Equal("StartPortal(Clone)", p.name));
        // The player restarts at 18, the cloud at -20 and the camera at 23, five above the player.
        Assert.Equal(18, game.Player.transform.position.y, 1);
        Assert.Equal(-20, GlobalData.GamePlay.DeathPart.transform.position.y, 0);
        Assert.Equal(23, Camera.main.transform.position.y, 1);
        var score = GlobalData.MyScore;
        Assert.Equal(2, score.Sector);
        Assert.Equal(500, score.LevelBonus);
        // The time bonus is 15 points per second left on the level's clock.
        Assert.Equal(secondsLeft * 15, score.TimeBonus, 1);

        // Reaching 96.5 again at once does not advance the level a second time.
        game.Player.transform.position = new Vector3(0, 96.5f, 0);
        game.Run("wait 0.1");
        Assert.Equal(2, GlobalData.GamePlay.Level);
    }
}
