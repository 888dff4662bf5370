/*
 * Tests MaskInventory on its own object, outside the level. Inventory calls Engine.Reset and,
 * unless given null, adds a GameState with isResting set through Scenes.Set; Definition gives a
 * mask definition with only an ID. The tests check which IDs collecting refuses, that the loadout
 * keeps the first three, and that loadout changes and repairs need a resting game state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MaskInventoryTests
{
    private static MaskDefinition Definition(string id)
    {
        MaskDefinition definition = ScriptableObject.CreateInstance<MaskDefinition>();
        definition.maskID = id;
        return definition;
    }

    private static MaskInventory Inventory(bool? resting)
    {
        Engine.Reset();
        if (resting != null)
        {
            Scenes.Set(new GameObject("GameState").AddComponent<GameState>(), "isResting", resting.Value);
        }
        return new GameObject("Player").AddComponent<MaskInventory>();
    }

    [Fact]
    public void CollectRefusesNullBlankAndOwnedIdsAndFillsTheLoadoutToThree()
    {
        MaskInventory inventory = Inventory(false);

        Assert.False(inventory.TryCollect(null, out _));
        Assert.False(inventory.TryCollect(Definition(" "), out _));
        foreach (string id in new[] { "A", "B", "C", "D" })
            Assert.True(inventory.TryCollect(Definition(id), out _));
        // A new definition with an owned ID is refused, so ownership goes by ID.
        Assert.False(inventory.TryCollect(Definition("A"), out _));

        Assert.Equal(new[] { "A", "B", "C", "D" }, inventory.OwnedMasks.Select(m => m.ID));
        Assert.Equal(new[] { "A", "B", "C" }, inventory.Loadout.Select(m => m.ID));
    }

    [Theory]
    [InlineData(null)]
    [InlineData(false)]
    [InlineData(true)]
    public void LoadoutChangesAndRepairsNeedARestingGameState(bool? resting)
    {
        MaskInventory inventory = Inventory(resting);
        inventory.TryCollect(Definition("A"), out Mask mask);
        mask.ReduceDurability(30);
        bool allowed = resting == true;

        Assert.Equal(allowed, inventory.TryRemoveFromLoadout(mask));
        Assert.Equal(allowed, inventory.TryAddToLoadout(mask));
        Assert.Equal(allowed, inventory.TryRepair(mask));
        Assert.Equal(allowed, inventory.TryRepairAllOwned());
        // Durability was 100 before the 30 lost, and only an allowed repair restores it.
        Assert.Equal(allowed ? 100 : 70, mask.CurrentDurability);
    }
}
