/*
 * Fills three groups of UI slots from the scene's MaskInventory and MaskController: every owned
 * mask, the carried loadout masks and the mask being worn. OnEnable looks both objects up and
 * calls RefreshSlots. RefreshSlots reads the owned list, the loadout and the current mask, then
 * sets icons, indicators and button listeners. Clicking a carried slot or the unequip button
 * changes the controller, then calls RefreshSlots again so the display matches. A missing
 * inventory or controller is treated as empty lists and no worn mask.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackpackUI : MonoBehaviour
{
    [Header("Owned (6) – all masks you have")]
    [SerializeField] private OwnedSlot[] ownedSlots = new OwnedSlot[6];

    [Header("Equipped (1) – mask you are wearing")]
    [SerializeField] private Image equippedIcon;
    [Tooltip("Click to unequip the current mask.")]
    [SerializeField] private Button unequipButton;

    [Header("Carried (3) – chosen at rest; click to equip")]
    [SerializeField] private LoadoutSlot[] loadoutSlots = new LoadoutSlot[3];

    [Header("Optional")]
    [Tooltip("When a slot is empty.")]
    [SerializeField] private Sprite emptySlotSprite;

    [System.Serializable]
    public class OwnedSlot
    {
        [Tooltip("Shows the owned mask icon.")]
        public Image iconImage;
        [Tooltip("Optional. Shown when this mask is in your 3 carried (loadout).")]
        public GameObject inLoadoutIndicator;
    }

    [System.Serializable]
    public class LoadoutSlot
    {
        [Tooltip("Shows the carried mask icon. Click to equip.")]
        public Image iconImage;
        [Tooltip("Button to equip this carried mask.")]
        public Button button;
        [Tooltip("Optional. Shown when this slot is the equipped mask.")]
        public GameObject selectionIndicator;
    }

    /// <summary>
    /// Looked up again each time the component is enabled; if either is null, the slots that depend
    /// on it show as empty.
    /// </summary>
    private MaskInventory _inv;
    private MaskController _ctrl;

    private void OnEnable()
    {
        _inv = FindObjectOfType<MaskInventory>();
        _ctrl = FindObjectOfType<MaskController>();
        RefreshSlots();
    }

    public void RefreshSlots()
    {
        var owned = _inv != null ? _inv.OwnedMasks : null;
        var loadout = _inv != null ? _inv.Loadout : null;
        Mask current = _ctrl != null ? _ctrl.GetCurrentMask() : null;
        // With no inventory the count is 0, so every owned slot falls through to the empty branch.
        int ownedCount = owned != null ? owned.Count : 0;

        // Owned (6)
        for (int i = 0; i < ownedSlots.Length; i++)
        {
            var slot = ownedSlots[i];
            // Slots past the list's count get null, and masks past ownedSlots.Length are not
            // shown; for example, 4 owned masks fill slots 0–3 and leave 4–5 empty.
            Mask m = (i < ownedCount && owned != null) ? owned[i] : null;

            if (slot.iconImage != null)
            {
                if (m != null && m.Definition != null && m.Definition.icon != null)
                {
                    slot.iconImage.sprite = m.Definition.icon;
                    slot.iconImage.enabled = true;
                }
                else
                {
                    // A mask without a definition or icon is drawn like an empty slot; with no
                    // emptySlotSprite assigned the Image is hidden instead of showing a blank
                    // sprite.
                    slot.iconImage.sprite = emptySlotSprite;
                    slot.iconImage.enabled = emptySlotSprite != null;
                }
            }

            if (slot.inLoadoutIndicator != null)
            {
                bool inLoadout = m != null && _inv != null && _inv.IsInLoadout(m);
                slot.inLoadoutIndicator.SetActive(inLoadout);
            }
        }

        // Carried (3) – click to equip
        int loadoutCount = loadout != null ? loadout.Count : 0;
        for (int i = 0; i < loadoutSlots.Length; i++)
        {
            var slot = loadoutSlots[i];
            Mask m = (i < loadoutCount && loadout != null) ? loadout[i] : null;

            if (slot.iconImage != null)
            {
                if (m != null && m.Definition != null && m.Definition.icon != null)
                {
                    slot.iconImage.sprite = m.Definition.icon;
                    slot.iconImage.enabled = true;
                }
                else
                {
                    slot.iconImage.sprite = emptySlotSprite;
                    slot.iconImage.enabled = emptySlotSprite != null;
                }
            }
            if (slot.selectionIndicator != null)
            {
                // Compares references to the controller's current mask, so only the slot holding
                // that exact Mask object lights up.
                bool equipped = m != null && m == current;
                slot.selectionIndicator.SetActive(equipped);
            }
            if (slot.button != null)
            {
                // RefreshSlots runs after every click, so old listeners are cleared first;
                // otherwise each refresh would add another EquipLoadoutIndex call to the same
                // button.
                slot.button.onClick.RemoveAllListeners();
                // A copy is needed because a for-loop variable is shared across iterations, so a
                // lambda capturing i would see the final value rather than this slot's index.
                int index = i;
                // Empty slots get no listener, so clicking them does nothing.
                if (m != null)
                    slot.button.onClick.AddListener(() => EquipLoadoutIndex(index));
            }
        }

        // Equipped (1)
        if (equippedIcon != null)
        {
            if (current != null && current.Definition != null && current.Definition.icon != null)
            {
                equippedIcon.sprite = current.Definition.icon;
                equippedIcon.enabled = true;
            }
            else
            {
                equippedIcon.sprite = emptySlotSprite;
                equippedIcon.enabled = emptySlotSprite != null;
            }
        }

        // Unequip button
        if (unequipButton != null)
        {
            // Cleared before adding for the same reason as the carried buttons: repeated refreshes
            // would stack OnUnequipClick calls.
            unequipButton.onClick.RemoveAllListeners();
            unequipButton.onClick.AddListener(OnUnequipClick);
        }
    }

    private void EquipLoadoutIndex(int index)
    {
        if (_ctrl == null || _inv == null) return;
        // Re-checks the index against the loadout as it is now, since the list may have shrunk
        // after the listener was added.
        if (index < 0 || index >= _inv.Loadout.Count) return;
        _ctrl.EquipFromLoadoutIndex(index);
        RefreshSlots();
    }

    private void OnUnequipClick()
    {
        if (_ctrl != null)
            _ctrl.UnequipCurrentMask();
        // Refreshes even when there is no controller, so the view still matches the inventory.
        RefreshSlots();
    }
}
