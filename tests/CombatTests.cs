/*
 * Plays the level through Play to check combat. The first test checks that a click with no mask
 * only logs a refusal, and that with Silence worn, repeated clicks remove Fish 1 but not Fish 2.
 * The second follows a fish's contact hit through knockback, blinking and delayed regeneration,
 * and the third checks that spikes lock movement and return the player to the last respawn point.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class CombatTests
{
    [Fact]
    public void AttackNeedsAMaskThenHurtsEachFishInRangeOncePerCooldown()
    {
        Play.Start();
        // Console output is captured to read the refusal, and it is restored in finally even if
        // Click throws.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            Play.Click();
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("Cannot attack: no mask equipped!", log.ToString());
        Assert.False(Play.Flag("IsAttacking"));

        Play.Collect("Silence");
        Play.MoveTo(0f, 0.5f, 25);
        AlternativeMaskEffect mirror = Play.Get<AlternativeMaskEffect>();
        Assert.Equal(10f, mirror.currentDamage);
        Assert.Equal(1f, mirror.currentRange);

        Play.Click();
        Assert.True(Play.Flag("IsAttacking"));
        Play.Click();
        Play.Frames(12);
        Assert.False(Play.Flag("IsAttacking"));
        Play.Frames(12);
        Play.Click();
        // Fish 1 survives until the click 25 frames later.
        Assert.NotNull(GameObject.Find("Fish 1"));
        Play.Frames(25);
        Play.Click();
        Assert.Null(GameObject.Find("Fish 1"));
        Assert.NotNull(GameObject.Find("Fish 2"));
    }

    [Fact]
    public void TouchingAFishHurtsKnocksBackBlinksAndHealthRecoversFiveSecondsLater()
    {
        Play.Start();
        SpriteRenderer sprite = Play.Get<SpriteRenderer>();
        PlayerHP hp = Play.Get<PlayerHP>();

        Play.MoveTo(1f, 0.5f);
        Assert.Equal(90f, hp.health);
        Assert.True(Play.Body.velocity.x < 0f);
        Assert.True(Play.Flag("IsHurt"));
        Assert.False(sprite.enabled);
        // A second hit at once is ignored: health stays 90.
        hp.TakeDamage(10f, Vector2.zero);
        Assert.Equal(90f, hp.health);

        Play.Frames(80);
        Assert.False(Play.Flag("IsHurt"));
        Assert.True(sprite.enabled);
        // Health holds at 90 for 240 frames after the hit, is 95 at 300 frames and is 100 by 450.
        Play.Frames(160);
        Assert.Equal(90f, hp.health);
        Play.Frames(60);
        Assert.Equal(95f, hp.health, 0);
        Play.Frames(150);
        Assert.Equal(100f, hp.health);
    }

    [Fact]
    public void SpikesHurtLockMovementThenReturnThePlayerToTheLastRespawnPointTouched()
    {
        Play.Start();
        PlayerHP hp = Play.Get<PlayerHP>();

        Play.MoveTo(-10.5f, 0.5f);
        Assert.Equal(80f, hp.health);
        Play.Frames(55);
        Assert.Equal(-10.5f, Play.Player.transform.position.x, 2);

        // The final assert expects the player back near x -8.5, so this is the respawn point
        // touched last.
        Play.MoveTo(-8.5f, 0.5f, 80);
        Input.HoldKey(KeyCode.A);
        Play.Frames(10);
        Input.ReleaseKey(KeyCode.A);
        Assert.Equal(60f, hp.health);
        float struck = Play.Player.transform.position.x;
        Play.Frames(20);
        Assert.False(Play.Get<PlayerMovementRe>().enabled);
        Assert.Equal(struck, Play.Player.transform.position.x);
        Play.Frames(35);
        Assert.True(Play.Get<PlayerMovementRe>().enabled);
        Assert.Equal(-8.5f, Play.Player.transform.position.x, 0.2f);
    }
}
