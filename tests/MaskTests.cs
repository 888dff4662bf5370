/*
 * Plays the level to check mask pickups and the number keys. The first test collects four pickups,
 * checks which mask ends up worn, and checks that a restart with the same PlayerPrefs file keeps
 * collected pickups gone. The second wears and removes masks by key and checks the durability each
 * swap costs.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MaskTests
{
    [Fact]
    public void PickupsFillTheLoadoutByTheirRulesAndStayGoneOnTheNextStart()
    {
        string prefs = Path.GetTempFileName();
        Play.Start(prefs);

        Play.Collect("Sad");
        Assert.Equal("Sad Mask", Play.Worn.ID);
        Assert.Null(GameObject.Find("Sad Mask Pickup"));
        Play.Collect("Sadness");
        Assert.Equal("Sad Mask", Play.Worn.ID);
        Play.Collect("Shame");
        Assert.Equal("Shame Mask", Play.Worn.ID);
        // Swapping away from Sad cost it 10.
        Assert.Equal(90, Play.Owned("Sad").CurrentDurability);
        Play.Collect("Silence");
        Assert.Equal("Shame Mask", Play.Worn.ID);
        MaskInventory inventory = Play.Get<MaskInventory>();
        Assert.Equal(4, inventory.OwnedMasks.Count);
        Assert.Equal(new[] { "Sad Mask", "Sadness Mask", "Shame Mask" }, inventory.Loadout.Select(m => m.ID));

        Play.Start(prefs);
        Assert.Null(GameObject.Find("Sad Mask Pickup"));
        Assert.Null(GameObject.Find("Silence Mask Pickup"));
        Assert.NotNull(GameObject.Find("Happiness Mask Pickup"));
    }

    [Fact]
    public void KeysWearCarriedMasksAndSwapsOutsideRestCostDurability()
    {
        Play.Start();
        Play.Collect("Sad", "Sadness");

        // Slot 3 is empty, so nothing changes and nothing is charged.
        Play.Press(KeyCode.Alpha3);
        Assert.Equal("Sad Mask", Play.Worn.ID);
        Assert.Equal(100, Play.Owned("Sad").CurrentDurability);
        Play.Press(KeyCode.Alpha2);
        Assert.Equal("Sadness Mask", Play.Worn.ID);
        Assert.Equal(90, Play.Owned("Sad").CurrentDurability);
        Play.Press(KeyCode.Alpha0);
        Assert.Null(Play.Worn);
        Assert.Equal(40, Play.Owned("Sadness").CurrentDurability);

        Play.Owned("Sadness").ReduceDurability(40);
        // Sadness at 0 durability cannot be worn.
        Play.Press(KeyCode.Alpha2);
        Assert.Null(Play.Worn);
        // Wearing Sad with nothing worn costs it nothing: it stays at 90.
        Play.Press(KeyCode.Alpha1);
        Assert.Equal("Sad Mask", Play.Worn.ID);
        Assert.Equal(90, Play.Owned("Sad").CurrentDurability);
    }
}
