/*
 * Checks through the Play harness that, after health is set to 20 and the player is moved to one
 * spot, the game enters the resting scene at full health, keeps its GameState object, and opens
 * repairs and loadout changes there.
 */
using UnityEngine;
using Xunit;

public class RestTests
{
    [Fact]
    public void DeathRestsThePlayerAtFullHealthWhereSwapsAreFreeAndTheLoadoutAndRepairsMayChange()
    {
        Play.Start();
        Play.Collect("Sad", "Sadness", "Shame", "Silence");
        MaskInventory inventory = Play.Get<MaskInventory>();
        Mask sad = Play.Owned("Sad");
        // Repair is refused before resting, though the same call succeeds once in the resting
        // scene.
        Assert.False(inventory.TryRepair(sad));

        Play.Get<PlayerHP>().health = 20f;
        Play.MoveTo(-10.5f, 0.5f);
        Assert.Equal("resting", Engine.SceneName);
        Assert.Equal(100f, Play.Get<PlayerHP>().health);
        Assert.Null(GameObject.Find("Spikes"));
        GameObject restingState = GameObject.Find("GameState");
        Play.Frames(2);
        // Two frames later the same GameState instance must still be found, so resting keeps it.
        Assert.Same(restingState, GameObject.Find("GameState"));

        Play.Press(KeyCode.Alpha1);
        Assert.Equal("Sad Mask", Play.Worn.ID);
        Assert.Equal(100, Play.Owned("Shame").CurrentDurability);
        Assert.True(inventory.TryRepair(sad));
        Assert.Equal(100, sad.CurrentDurability);

        Mask silence = Play.Owned("Silence");
        // Silence is refused until Shame leaves the loadout, and adding it a second time is
        // refused.
        Assert.False(inventory.TryAddToLoadout(silence));
        Assert.True(inventory.TryRemoveFromLoadout(Play.Owned("Shame")));
        Assert.True(inventory.TryAddToLoadout(silence));
        Assert.False(inventory.TryAddToLoadout(silence));
        // A new Mask built from the same definition is not the owned instance, so repair refuses
        // it.
        Assert.False(inventory.TryRepair(new Mask(sad.Definition)));
    }
}
