using UnityEngine;
using Xunit;

public class MovementTests
{
    [Fact]
    public void RunsTurnsAndJumpsFromTheFloorOnly()
    {
        Play.Start();

        Input.HoldKey(KeyCode.D);
        Play.Frames(5);
        Assert.Equal(7f, Play.Body.velocity.x);
        Assert.False(Play.Get<SpriteRenderer>().flipX);
        Assert.True(Play.Flag("IsRunning"));
        Input.ReleaseKey(KeyCode.D);
        Input.HoldKey(KeyCode.A);
        Play.Frames(2);
        Assert.Equal(-7f, Play.Body.velocity.x);
        Assert.True(Play.Get<SpriteRenderer>().flipX);
        Input.ReleaseKey(KeyCode.A);

        Play.Press(KeyCode.Space);
        Assert.Equal(15f, Play.Body.velocity.y);
        Play.Frames(10);
        Assert.True(Play.Flag("IsJumping"));
        float rising = Play.Body.velocity.y;
        Play.Press(KeyCode.Space);
        // A second Space in the air gives no new upward speed.
        Assert.True(Play.Body.velocity.y < rising);
        Play.Frames(30);
        Assert.True(Play.Flag("IsFalling"));
        Play.Frames(40);
        Assert.False(Play.Flag("IsFalling"));
        // The player lands at y 0.5.
        Assert.Equal(0.5f, Play.Player.transform.position.y, 2);
    }

    [Fact]
    public void JumpsUpTo012SecondsAfterLeavingTheFloor()
    {
        Play.Start();
        Play.Frames(2);

        // Lifted to y 3 for 4 frames, the player may still jump.
        Play.MoveTo(0f, 3f, 4);
        Play.Press(KeyCode.Space);
        Assert.Equal(15f, Play.Body.velocity.y);

        Play.Frames(100);
        Play.MoveTo(0f, 3f, 7);
        Play.Press(KeyCode.Space);
        Assert.True(Play.Body.velocity.y < 0f);
    }

    [Fact]
    public void SprintBurstNeedsMovementAndWaitsForItsCooldown()
    {
        Play.Start();

        Play.Press(KeyCode.LeftShift);
        Assert.False(Play.Flag("IsSprinting"));

        Input.HoldKey(KeyCode.D);
        Play.Frames(2);
        Play.Press(KeyCode.LeftShift);
        Play.Frames(3);
        Assert.True(Play.Flag("IsSprinting"));
        Assert.True(Play.Body.velocity.x > 7f);

        Play.Frames(10);
        Assert.False(Play.Flag("IsSprinting"));
        // Pressing again at once is refused; 15 frames later it works.
        Play.Press(KeyCode.LeftShift);
        Play.Frames(1);
        Assert.False(Play.Flag("IsSprinting"));
        Play.Frames(15);
        Play.Press(KeyCode.LeftShift);
        Play.Frames(1);
        Assert.True(Play.Flag("IsSprinting"));
    }
}
