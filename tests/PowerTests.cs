/*
 * Plays the level to check each mask's power and what it costs in durability. Sad raises attack
 * damage and range, Sadness absorbs damage, Shame grants one air jump per airtime, Silence heals
 * while still, and Happiness slides down walls and jumps off them. Each test starts a fresh game
 * and reads values through Play.
 */
using UnityEngine;
using Xunit;

public class PowerTests
{
    [Fact]
    public void SadRaisesDamageAndRangeUntilSwappedOrTakenOff()
    {
        Play.Start();
        MaskEffect effect = Play.Get<MaskEffect>();
        Play.Collect("Sad", "Sadness");
        Assert.Equal(25f, effect.currentDamage);
        // Sad, worn since it was collected first, gives damage 25 and range 3.
        Assert.Equal(3f, effect.currentRange);

        Play.MoveTo(0f, 0.5f);
        Play.Click();
        Play.Frames(25);
        Play.Click();
        // Both fish fall, whereas with damage 10 and range 1 Fish 2 survived in CombatTests.
        Assert.Null(GameObject.Find("Fish 1"));
        Assert.Null(GameObject.Find("Fish 2"));

        Play.Press(KeyCode.Alpha2);
        Assert.Equal(10f, effect.currentDamage);
        Assert.Equal(1f, effect.currentRange);
        Play.Press(KeyCode.Alpha0);
        Assert.Equal(0f, effect.currentDamage);
        Assert.Equal(0f, effect.currentRange);
    }

    [Fact]
    public void SadnessShieldsFiftyForFiftyDurabilityAndNotBelowIt()
    {
        Play.Start();
        PlayerHP hp = Play.Get<PlayerHP>();
        Play.Collect("Sadness");
        Assert.Equal(50, Play.Owned("Sadness").CurrentDurability);
        hp.TakeDamage(70f, Vector2.zero);
        // The 70 hit costs only 20 health while Sadness holds 50 durability.
        Assert.Equal(80f, hp.health);

        Play.Press(KeyCode.Alpha0);
        Play.Press(KeyCode.Alpha1);
        Assert.Equal(40, Play.Owned("Sadness").CurrentDurability);
        Play.Frames(80);
        hp.TakeDamage(10f, Vector2.zero);
        // At 40 durability the 10 hit is taken in full.
        Assert.Equal(70f, hp.health);
    }

    [Fact]
    public void ShameGivesOneAirJumpPerAirtimeForTenDurability()
    {
        Play.Start();
        Play.Collect("Shame");
        Play.Frames(2);

        for (int airtime = 1; airtime <= 2; airtime++)
        {
            Play.Press(KeyCode.Space);
            Play.Frames(10);
            Play.Press(KeyCode.Space);
            // The air jump resets upward speed to 15.
            Assert.Equal(15f, Play.Body.velocity.y);
            Play.Frames(5);
            Play.Press(KeyCode.Space);
            Assert.True(Play.Body.velocity.y < 15f);
            // Each airtime's air jump costs 10 durability.
            Assert.Equal(100 - 10 * airtime, Play.Owned("Shame").CurrentDurability);
            Play.Frames(150);
        }
    }

    [Fact]
    public void SilenceHealsWhileStillForDurabilityAndNotWhenMovingOrFull()
    {
        Play.Start();
        PlayerHP hp = Play.Get<PlayerHP>();
        Play.Collect("Silence");
        Play.MoveTo(0f, 0.5f);
        hp.TakeDamage(30f, Vector2.zero);

        Play.Frames(110);
        // Still for 110 frames, health reaches 81 while Silence drops to 80.
        Assert.Equal(81f, hp.health, 0.01f);
        Assert.Equal(80, Play.Owned("Silence").CurrentDurability);

        Input.HoldKey(KeyCode.A);
        Play.Frames(5);
        Input.ReleaseKey(KeyCode.A);
        Assert.Equal(81f, hp.health, 0.01f);

        hp.RestoreFullHealth();
        Play.Frames(60);
        // At full health no durability is spent.
        Assert.Equal(80, Play.Owned("Silence").CurrentDurability);
    }

    [Fact]
    public void HappinessSlidesDownAWallItIsPressedIntoAndJumpsAway()
    {
        Play.Start();
        Play.Collect("Happiness");
        Play.MoveTo(8.5f, 4f);

        Input.HoldKey(KeyCode.D);
        Play.Frames(10);
        Assert.True(Play.Flag("IsWallClimbing"));
        Assert.Equal(-2f, Play.Body.velocity.y);
        Play.Press(KeyCode.Space);
        // The wall jump throws the player left, away from the wall pressed with D.
        Assert.Equal(new Vector2(-8f, 12f), Play.Body.velocity);

        Play.Frames(40);
        Input.ReleaseKey(KeyCode.D);
        Play.Frames(5);
        Assert.False(Play.Flag("IsWallClimbing"));
        Assert.True(Play.Body.velocity.y < -2f);

        Play.Owned("Happiness").ReduceDurability(100);
        Play.MoveTo(8.5f, 4f);
        Input.HoldKey(KeyCode.D);
        Play.Frames(10);
        // With Happiness drained, pressing into the wall gives no slide.
        Assert.False(Play.Flag("IsWallClimbing"));
        Assert.True(Play.Body.velocity.y < -2f);
    }
}
