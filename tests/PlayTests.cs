/*
 * Checks input handling and what the player's lines and stones do to the world. Taps and drags are
 * sent as screen pixels, with y counted from the bottom, and the helpers convert world points
 * through the main camera. The numbers follow one scale: 400 pixels span 9.815 world units and the
 * screen centre row 400 sits at the camera's height 23. A tap at y 300 thus lands at 23 - 100 *
 * 9.815 / 400 ≈ 20.55, which is the stone height checked below.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
    /// <summary>
    /// Stones the player jumps on carry the "Platform" tag.
    /// </summary>
    static GameObject[] Stones() { return GameObject.FindGameObjectsWithTag("Platform"); }

    static GameObject[] PreviewParticles()
    {
        // Preview dots are found by their clone name among live particle systems.
        return TestGame.Live<ParticleSystem>().Select(p => p.gameObject).Where(p => p.name == "JumpPreviewParticle(Clone)").ToArray();
    }

    [Fact]
    public void TapPlacesAStoneAndTheClimberJumpsOntoIt()
    {
        var game = new TestGame();
        game.StartEmpty();
        string screen = game.Run("tap 240 300");
        Assert.Contains("Jump", screen);
        var stone = Assert.Single(Stones());
        Assert.Equal(20.55f, stone.transform.position.y, 1);
        Assert.True(game.Player.transform.position.y > 18);
        // A tap during a jump places no second stone.
        game.Run("tap 300 700");
        Assert.Single(Stones());

        screen = game.Run("wait 1");
        Assert.Contains("Landing", screen);
        // The player stands 0.4 above the stone it landed on.
        Assert.Equal(stone.transform.position.y + 0.4f, game.Player.transform.position.y, 2);
        Assert.False(game.Player.GetComponent<MoveLogic>().IsJumping());

        game.Run("tap 300 600", "wait 1");
        // Jumping off a stone destroys it, leaving only the new one.
        Assert.True(stone == null);
        Assert.Equal(Stones()[0].transform.position.y + 0.4f, game.Player.transform.position.y, 2);
    }

    [Fact]
    public void TapTooCloseBelowIsRefused()
    {
        var game = new TestGame();
        game.StartEmpty();
        // Row 150 maps to about 16.9, below the player at 18; column 300 is only about 1.5 to the
        // side, so the tap is refused.
        string screen = game.Run("tap 300 150");
        Assert.DoesNotContain("Jump", screen);
        Assert.Empty(Stones());
        Assert.False(game.Player.GetComponent<MoveLogic>().IsJumping());
        // Column 160 is about 1.96 to the other side, still within 2.6, so this is refused too.
        Assert.DoesNotContain("Jump", game.Run("tap 160 150"));
        Assert.Empty(Stones());
        // Farther to the side than 2.6 a lower stone is allowed.
        Assert.Contains("Jump", game.Run("tap 400 150"));
    }

    [Fact]
    public void JumpPreviewShowsTheArcThenJumpsOnASecondTap()
    {
        var game = new TestGame();
        // Turning preview on stores 1 under the "JumpPreview" key.
        Assert.Contains("toggle JumpPreviewToggle: on", game.Run("click preview"));
        Assert.Equal(1, PlayerPrefs.GetInt("JumpPreview"));
        game.StartEmpty();

        // With preview on, the first tap only draws the arc: no stone and no jump.
        game.Run("tap 240 300");
        Assert.NotEmpty(PreviewParticles());
        Assert.Empty(Stones());
        Assert.False(game.Player.GetComponent<MoveLogic>().IsJumping());

        // A tap at a new point redraws the arc to it; row 600 maps to about 27.9, so the end lies
        // above 25.
        game.Run("tap 400 600");
        var arc = PreviewParticles();
        float previewPeak = arc.Max(p => p.transform.position.y);
        Vector3 end = arc.Last().transform.position;
        Assert.True(end.y > 25);

        // Tapping the same point again commits: the arc is cleared, the stone placed and the jump
        // starts.
        game.Run("tap 400 600");
        Assert.Empty(PreviewParticles());
        var stone = Assert.Single(Stones());
        float jumpPeak = 0;
        // 120 frames cover the whole jump; its highest point must match the preview's within 0.3.
        for (int i = 0; i < 120; i++)
        {
            game.Host.Frames(1);
            jumpPeak = Math.Max(jumpPeak, game.Player.transform.position.y);
        }
        Assert.Equal(stone.transform.position.y + 0.4f, game.Player.transform.position.y, 2);
        Assert.InRange(previewPeak - jumpPeak, -0.3f, 0.3f);
    }

    [Fact]
    public void DragDrawsTheInputLineAndLaysADefenceLine()
    {
        var game = new TestGame();
        game.StartEmpty();
        // While held, the input line is drawn in screen pixels.
        Assert.Contains("input line (100, 400) to (300, 400)", game.Run("press 100 400", "move 300 400"));
        string screen = game.Run("release");
        Assert.Contains("Line", screen);
        Assert.DoesNotContain("input line", screen);
        var line = Assert.Single(GameObject.FindGameObjectsWithTag("DefLine"));
        // 200 pixels at 9.815 units per 400 pixels give a line about 4.9 long, stored as its z
        // scale.
        float length = (300 - 100) * 9.815f / 400;
        Assert.Equal(length, line.transform.localScale.z, 1);
        // Emission is six particles per unit of length.
        Assert.Equal(length * 6, line.GetComponentInChildren<ParticleSystem>().emissionRate, 1);
        // The midpoint at column 200 lies 40 pixels left of centre, so z = -40 * 9.815 / 400 ≈
        // -0.98.
        Assert.Equal(-0.98f, line.transform.position.z, 1);
        Assert.Empty(Stones());

        // Only one defence line exists at a time: laying a new one destroys the old.
        game.Run("press 100 200", "move 100 300", "release");
        Assert.True(line == null);
        Assert.Single(GameObject.FindGameObjectsWithTag("DefLine"));

        // With bars at the sides, leaving the viewport while held lays the line at once.
        game.Run("resize 1280 800", "press 640 400");
        // At 1280 by 800 the viewport spans columns 400 to 880, so column 1000 is outside it.
        game.Run("move 1000 400");
        line = Assert.Single(GameObject.FindGameObjectsWithTag("DefLine"));
        // The line lies at height 23, the centre row where the press began.
        Assert.Equal(0, line.transform.position.y - 23, 1);
        Assert.True(line.transform.position.z > 2);
    }

    static void DrawLine(TestGame game, float y1, float z1, float y2, float z2)
    {
        // Lays a line by holding it and then releasing.
        HoldLine(game, y1, z1, y2, z2);
        game.Run("release");
    }

    /// <summary>Presses at the first point and drags to the second, still held.</summary>
    static void HoldLine(TestGame game, float y1, float z1, float y2, float z2)
    {
        Camera camera = Camera.main;
        Vector3 a = camera.WorldToScreenPoint(new Vector3(0, y1, z1)), b = camera.WorldToScreenPoint(new Vector3(0, y2, z2));
        game.Run(string.Format("press {0} {1}", a.x, a.y), string.Format("move {0} {1}", b.x, b.y));
    }

    [Fact]
    public void DefenceLineCutsALaserUntilItIsGone()
    {
        var game = new TestGame();
        game.StartEmpty();
        // The laser stands at 25 with its beam 11 long from -5.5 to 5.5.
        var laser = TestGame.Place(TestGame.Prefab<em_laser>(m => m.LaserObject), 25, 0).GetComponent<LaserLogic>();
        laser.SetPosition(new Vector3(0, 0, -5.5f), new Vector3(0, 0, 5.5f));
        var beam = laser.GetComponentInChildren<LineRenderer>().transform;
        game.Run("wait 0.1");
        Assert.Equal(11, beam.localScale.z, 2);

        DrawLine(game, 24, 0.5f, 26, -0.5f);
        // A line across the middle cuts the beam to about half its length.
        Assert.InRange(beam.localScale.z, 4.5f, 5.5f);
        // A nearer line cuts the beam in the frame that it is drawn, while the old one still stands.
        HoldLine(game, 24, -2.5f, 26, -3.5f);
        // Releasing through Input and running one frame checks the beam in the frame the line is
        // laid.
        Input.SetFire1(false);
        game.Host.Frames(1);
        // The nearer line at about z -3 cuts the beam to between 2 and 3.
        Assert.InRange(beam.localScale.z, 2, 3);
        // A new line far below replaces the crossing ones, so the beam returns to its full 11.
        DrawLine(game, 19, 3, 20, 5);
        Assert.Equal(11, beam.localScale.z, 2);
    }

    [Fact]
    public void DefenceLineTurnsAColumnBack()
    {
        var game = new TestGame(3);
        game.StartEmpty();
        var column = TestGame.Place(TestGame.Prefab<em_Column>(m => m.ColumnObject), 30, 0);
        game.Run("wait 0.1");
        // After 0.1 s the column has moved off to one side; side is that sign.
        float side = Math.Sign(column.transform.position.z);
        DrawLine(game, 28, side * 4, 32, side * 4.5f);
        // Starts at 21, the far wall, and keeps the smallest distance from the middle seen over
        // 300 frames.
        float nearest = 21;
        for (int i = 0; i < 300; i++)
        {
            game.Host.Frames(1);
            nearest = Math.Min(nearest, Math.Abs(column.transform.position.z));
        }
        // The tip, 6.5 from the centre, stops at the line instead of going on to 8 from the middle.
        Assert.InRange(nearest, 10, 11.5f);

        // A line over it at its wall holds it there until the line is gone.
        while (Math.Abs(column.transform.position.z) < 21)
            game.Host.Frames(1);
        // The line prefab from DefDrawLogic is placed on the column at its wall, 21 out.
        var held = TestGame.Place(GlobalData.Game.GetComponent<DefDrawLogic>().DefLine, 30, side * 21);
        game.Run("wait 2");
        Assert.True(Math.Abs(column.transform.position.z) >= 21);
        UnityEngine.Object.Destroy(held);
        game.Run("wait 0.2");
        // Within 0.2 s of the line's removal the column moves inward again.
        Assert.True(Math.Abs(column.transform.position.z) < 20);
    }

    [Fact]
    public void DefenceLineExplodesRocksAndVisibleMines()
    {
        var game = new TestGame();
        game.StartEmpty();
        var rock = TestGame.Place(GlobalData.GamePlay.Rock.Rock, 30, 3);
        var mine = TestGame.Place(TestGame.Prefab<em_minefield>(m => m.MineObject), 26, -3);
        // A line through the visible mine destroys it and leaves one MineExplosionLogic; the rock
        // above is not touched.
        DrawLine(game, 25, -4, 27, -2);
        Assert.True(mine == null);
        Assert.Single(TestGame.Live<MineExplosionLogic>());
        Assert.True(rock != null);
        // This line lies below the rock at 30, which falls onto it within 0.5 s and explodes.
        DrawLine(game, 26, 2, 26.5f, 4);
        string screen = game.Run("wait 0.5");
        Assert.True(rock == null);
        Assert.Contains(GameObject.FindGameObjectsWithTag("OnceParticle"), p => p.name == "RockExplosion(Clone)");
    }
}
