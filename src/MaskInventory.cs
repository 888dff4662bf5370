/*
 * Keeps the masks the player owns and the subset in the loadout, which is capped at maxLoadout.
 * Collecting creates one Mask per distinct maskID and may place it in a free loadout slot right
 * away. Other changes to the loadout, and repairs, require GameState to report resting. With
 * dontDestroyOnLoad set, the object survives scene loads, and RefreshSceneReferences finds the
 * GameState again in the new scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class MaskInventory : MonoBehaviour, IRefreshOnSceneLoad
{
    [Header("Rules")]
    [SerializeField] private int maxLoadout = 3;
    [SerializeField] private bool autoAddToLoadoutIfSpaceOnCollect = true;
    [SerializeField] private bool dontDestroyOnLoad = true;

    private readonly List<Mask> ownedMasks = new List<Mask>();
    private readonly List<Mask> loadout = new List<Mask>();
    private GameState gameState;

    public IReadOnlyList<Mask> OwnedMasks => ownedMasks;
    public IReadOnlyList<Mask> Loadout => loadout;
    public int MaxLoadout => maxLoadout;
    /// <summary>
    /// False whenever no GameState is found, which blocks every gated change, not just those made
    /// outside rest.
    /// </summary>
    public bool CanModifyLoadout => gameState != null && gameState.IsResting;

    public void RefreshSceneReferences()
    {
        gameState = FindObjectOfType<GameState>();
    }

    private void Awake()
    {
        gameState = FindObjectOfType<GameState>();

        if (dontDestroyOnLoad)
            DontDestroyOnLoad(gameObject);
    }

    public bool TryCollect(MaskDefinition definition, out Mask collected)
    {
        collected = null;

        if (definition == null)
        {
            return false;
        }

        if (string.IsNullOrWhiteSpace(definition.maskID))
        {
            return false;
        }

        // Duplicates are matched by ID, not by asset, so two definitions that share a maskID count
        // as the same mask.
        if (ownedMasks.Exists(m => m.ID == definition.maskID))
        {
            return false;
        }

        Mask mask = new Mask(definition);
        ownedMasks.Add(mask);
        collected = mask;

        // Auto-add ignores CanModifyLoadout. With maxLoadout 3 and two masks loaded, the third
        // mask collected goes into the loadout, but a fourth does not.
        if (autoAddToLoadoutIfSpaceOnCollect && loadout.Count < maxLoadout)
            loadout.Add(mask);

        return true;
    }

    public bool TryAddToLoadout(Mask mask)
    {
        if (!ownedMasks.Contains(mask))
            return false;

        if (!CanModifyLoadout)
            return false;

        if (loadout.Count >= maxLoadout)
            return false;

        if (loadout.Contains(mask))
            return false;

        loadout.Add(mask);
        return true;
    }

    public bool TryRemoveFromLoadout(Mask mask)
    {
        if (!CanModifyLoadout)
            return false;

        // Returns true even when the mask was not in the loadout, because the result of
        // List.Remove is not checked.
        loadout.Remove(mask);
        return true;
    }

    public Mask GetOwnedById(string maskId)
    {
        return ownedMasks.Find(m => m.ID == maskId);
    }

    public bool IsOwned(string maskId)
    {
        return ownedMasks.Exists(m => m.ID == maskId);
    }

    public bool IsInLoadout(Mask mask)
    {
        return loadout.Contains(mask);
    }

    /// <summary>
    /// Pickup / narrative grant: puts the newly picked mask in the loadout if there is a free slot,
    /// regardless of whether the loadout may currently be modified.
    /// </summary>
    public void ForceAddToLoadoutForPickup(Mask newMask, Mask preferredReplace)
    {
        if (newMask == null)
            return;

        if (!ownedMasks.Contains(newMask))
            return;

        if (loadout.Contains(newMask))
            return;

        // A full loadout leaves the new mask owned but outside the loadout.
        if (loadout.Count >= maxLoadout)
            return;

        loadout.Add(newMask);
    }

    public bool TryRepair(Mask mask)
    {
        if (mask == null)
            return false;

        if (!ownedMasks.Contains(mask))
            return false;

        // Repair is only allowed while resting.
        if (!CanModifyLoadout)
            return false;

        mask.Repair();
        return true;
    }

    public bool TryRepairAllOwned()
    {
        if (!CanModifyLoadout)
            return false;

        foreach (Mask m in ownedMasks)
            m.Repair();

        return true;
    }
}
