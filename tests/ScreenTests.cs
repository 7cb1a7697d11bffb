/*
 * Checks that the view keeps its 480 by 800 shape in any window with bars, that the FPS label
 * stays bottom left, and that camera and character model follow the player.
 */
using UnityEngine;
using Xunit;

public class ScreenTests
{
    [Fact]
    public void WideAndTallWindowsGetBars()
    {
        var game = new TestGame();
        game.StartEmpty();
        game.Run("resize 1280 800");
        Rect rect = Camera.main.rect;
        // 1280 by 800 leaves a 480-wide view: 480 / 1280 = 0.375, centred at 400 / 1280 = 0.3125.
        Assert.Equal(0.3125f, rect.x, 4);
        Assert.Equal(0.375f, rect.width, 4);
        Assert.Equal(1, rect.height);
        // A press in the bars does nothing.
        Assert.DoesNotContain("input line", game.Run("press 100 400", "move 200 400"));
        game.Run("release");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Platform"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("DefLine"));

        // 480 by 1000 leaves an 800-high view: 0.8 of the height with 0.1 bars above and below.
        game.Run("resize 480 1000");
        rect = Camera.main.rect;
        Assert.Equal(0.1f, rect.y, 4);
        Assert.Equal(0.8f, rect.height, 4);
        Assert.Equal(1, rect.width);
    }

    [Fact]
    public void FpsLabelSitsBottomLeft()
    {
        // In GUI space y counts from the top, so a 21-high label at the bottom of 800 starts at
        // 779.
        Assert.Matches(@"gui label \(0, 779, 480, 21\) ""\(\d+ FPS\)""", new TestGame().Run("wait 1"));
    }

    [Fact]
    public void CameraAndModelFollowThePlayer()
    {
        var game = new TestGame();
        game.StartEmpty();
        var model = game.Player.transform.FindChild("CharacterModel");
        var animator = model.GetComponent<Animator>();
        Assert.True(animator.GetBool("OnGround"));

        // Tapping left of centre jumps toward -z; the model turns that way and leaves the ground.
        game.Run("tap 100 500", "wait 0.1");
        Assert.True(animator.GetFloat("HorizontalMoveSpeed") > 0);
        Assert.False(animator.GetBool("OnGround"));
        Assert.True((model.rotation * Vector3.forward).z < -0.99f);
        game.Run("wait 2");
        // After landing the camera sits five above the player.
        Assert.Equal(game.Player.transform.position.y + 5, Camera.main.transform.position.y, 1);
        Assert.True(animator.GetBool("OnGround"));

        game.Run("tap 400 500", "wait 0.1");
        Assert.True((model.rotation * Vector3.forward).z > 0.99f);
    }
}
