/*
 * Checks game rules directly, mostly without playing: score streaks and level bonuses, the ranges
 * VectorVariation draws from, weighted module picks per difficulty and the fallback for an
 * unhandled game state. TestGame is built only where GlobalData must be set up.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests
{
    [Fact]
    public void ScoreAddsStreaksThatLapseAndLevelBonuses()
    {
        var score = new Score();
        for (int i = 0; i < 5; i++)
            score.StarCollect();
        // The n-th star of a streak adds (n - 1) * 18.75, so five stars give 0 + 18.75 + 37.5 +
        // 56.25 + 75 = 187.5.
        Assert.Equal(18.75f + 37.5f + 56.25f + 75, score.StarBonus);
        Assert.Equal(5 * 75 + score.StarBonus, score.Points);
        // After 2.6 s the streak has lapsed, so the sixth star adds no bonus.
        score.Update(2.6f);
        score.StarCollect();
        Assert.Equal(187.5f, score.StarBonus);

        score.Update(70);
        score.NextLevel();
        Assert.Equal(2, score.Sector);
        // 72.6 s were spent against a 60 s level, so the time bonus is (60 - 72.6) * 15 = -189.
        Assert.Equal((60 - 72.6f) * 15, score.TimeBonus, 1);
        Assert.Equal(500, score.LevelBonus);
        Assert.Equal(60, score.TimeLevel);
    }

    [Fact]
    public void VectorVariationSplitsTotalsAndStaysInItsBox()
    {
        // Horizontal 9 and Vertical 4 split evenly to sides of 4.5 and 2, so y stays in 10 ± 2 and
        // z in 2 ± 4.5.
        var v = new VectorVariation(new Vector3(5, 10, 2)) { Horizontal = 9, Vertical = 4 };
        Assert.Equal(4.5f, v.Left);
        Assert.Equal(2, v.Up);
        for (int i = 0; i < 50; i++)
        {
            Vector3 p = v.GetVariantionVector();
            Assert.Equal(0, p.x);
            Assert.InRange(p.y, 8, 12);
            Assert.InRange(p.z, -2.5f, 6.5f);
        }
        // A negative total gives sides of zero.
        v.Horizontal = -1;
        Assert.Equal(0, v.Left + v.Right);
    }

    [Fact]
    public void SectorsPickWeightedModulesFromTheMatchingRange()
    {
        new TestGame();
        var sector = GlobalData.GamePlay.Sector;
        var early = sector.Difficultys[0];
        // With weights 0, 0 and 3, only weighted modules come out of the six picks.
        early.module[0].GetComponent<SectorModule>().Chance = 0;
        early.module[1].GetComponent<SectorModule>().Chance = 0;
        early.module[2].GetComponent<SectorModule>().Chance = 3;
        var picked = early.CreateSector();
        Assert.Equal(6, picked.Count);
        Assert.All(picked, m => Assert.True(m.GetComponent<em_minefield>() != null || m.GetComponent<em_sparkRandom>() != null));
        picked.ForEach(Object.Destroy);

        // One frame builds the level-3 modules from height 28 up; all six are late types.
        sector.NextSector(3);
        Engine.Frame(Host.FrameTime);
        var late = TestGame.Live<SectorModule>().Where(m => m.transform.position.y >= 28).ToArray();
        Assert.Equal(6, late.Length);
        Assert.All(late, m => Assert.True(m is sm_sparkSide || m is hm_mineandspark));
        // Level 1000 matches no range, so no modules are placed.
        sector.NextSector(1000);
        Engine.Frame(Host.FrameTime);
        Assert.DoesNotContain(TestGame.Live<SectorModule>(), m => m.transform.position.y >= 28);
    }

    [Fact]
    public void AnUnhandledGameStateTurnsBack()
    {
        new TestGame();
        // Setting Sleep turns the state back to Menu and shows the menu.
        GlobalData.Game.State = GameState.Sleep;
        Assert.Equal(GameState.Menu, GlobalData.Game.State);
        Assert.True(GlobalData.Menu.gameObject.activeSelf);
    }
}
