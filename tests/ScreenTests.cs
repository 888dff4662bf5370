/*
 * Drives the backpack, HUD and pause screens through the Play harness, checking time scale, cursor
 * state, slot sprites and the worn mask as keys and buttons are pressed. Each test calls
 * Play.Start first.
 */
using UnityEngine;
using Xunit;

public class ScreenTests
{
    [Fact]
    public void BackpackPausesShowsTheMasksAndWearsACarriedOne()
    {
        Play.Start();
        Play.Collect("Sad", "Sadness");

        Play.Press(KeyCode.B);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Cursor.visible);
        Assert.Equal("Sadness icon", Play.Sprite("Owned 2"));
        // Only two masks are collected, so the third owned and carried slots show the empty
        // sprite.
        Assert.Equal("empty slot", Play.Sprite("Owned 3"));
        Assert.Equal("Sad icon", Play.Sprite("Carried 1"));
        Assert.Equal("empty slot", Play.Sprite("Carried 3"));
        Assert.Equal("Sad icon", Play.Sprite("Equipped"));

        // Pressing the empty carried slot leaves the Sad Mask worn.
        Play.Button("Carried 3");
        Assert.Equal("Sad Mask", Play.Worn.ID);
        Play.Button("Carried 2");
        Assert.Equal("Sadness icon", Play.Sprite("Equipped"));
        Play.Button("Unequip");
        Assert.Null(Play.Worn);
        Assert.Equal("empty slot", Play.Sprite("Equipped"));

        Play.Press(KeyCode.B);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.Null(GameObject.Find("BackpackPanel"));
    }

    [Fact]
    public void HudShowsHealthAndEachMasksDurabilityInTenPercentSteps()
    {
        Play.Start();
        Assert.Equal("health 100%", Play.Sprite("HealthBar"));
        Assert.Equal("durability 0%", Play.Sprite("Sad Mask Durability"));

        // Health of 100 minus 54 leaves 46, which the bar shows as 50%, not 40%.
        Play.Get<PlayerHP>().TakeDamage(54f, Vector2.zero);
        Play.Collect("Sad");
        Assert.Equal("health 50%", Play.Sprite("HealthBar"));
        Assert.Equal("durability 100%", Play.Sprite("Sad Mask Durability"));
        Play.Press(KeyCode.Alpha0);
        Play.Frames(1);
        // After Alpha0 and one frame, the Sad Mask bar falls from 100% to 90%.
        Assert.Equal("durability 90%", Play.Sprite("Sad Mask Durability"));
        // Shame was never collected here, so its bar stays at 0%.
        Assert.Equal("durability 0%", Play.Sprite("Shame Mask Durability"));
    }

    [Fact]
    public void EscapePausesResumeUnpausesQuitEndsAndRestShowsTheCursor()
    {
        Play.Start();
        Assert.False(Cursor.visible);

        Play.Press(KeyCode.Escape);
        Assert.NotNull(GameObject.Find("PausePanel"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Play.Button("Resume");
        Assert.Null(GameObject.Find("PausePanel"));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Cursor.visible);

        Play.Press(KeyCode.Escape);
        Play.Button("Quit");
        Assert.True(Engine.QuitRequested);

        // A fresh start followed by a direct load of the resting scene must show an unlocked
        // cursor there after one frame.
        Play.Start();
        Engine.LoadScene("resting");
        Play.Frames(1);
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
    }
}
