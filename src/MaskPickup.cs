/*
 * Grants a mask when an object tagged Player that has a MaskInventory enters the trigger, then
 * destroys or deactivates the pickup. With persistCollected on, a successful collect sets a
 * PlayerPrefs flag keyed on the maskID, and Start hides the pickup on later loads if that flag is
 * set. After collecting, it may equip the new mask, depending on how full the loadout was before
 * pickup.
 */
using UnityEngine;

public class MaskPickup : MonoBehaviour
{
    [SerializeField] private MaskDefinition maskDefinition;
    [SerializeField] private bool destroyOnPickup = true;
    [SerializeField] private bool persistCollected = true;
    [SerializeField] private bool debugLogs = true;

    private string PrefKey => maskDefinition == null ? null : ("mask_collected_" + maskDefinition.maskID);

    private void Start()
    {
        if (!persistCollected)
            return;

        if (maskDefinition == null)
            return;

        if (string.IsNullOrWhiteSpace(maskDefinition.maskID))
            return;

        if (PlayerPrefs.GetInt(PrefKey, 0) == 1)
        {
            if (destroyOnPickup)
                Destroy(gameObject);
            else
                gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!collision.CompareTag("Player"))
            return;

        MaskInventory inventory = collision.GetComponent<MaskInventory>();

        if (inventory == null)
        {
            Debug.LogWarning("No MaskInventory found!");
            return;
        }

        if (maskDefinition == null)
        {
            return;
        }

        // Captured before TryCollect, because collecting can add the mask to the loadout and
        // change the count.
        int loadoutCountBefore = inventory.Loadout.Count;
        MaskController controller = collision.GetComponent<MaskController>();
        Mask previouslyEquipped = controller != null ? controller.GetCurrentMask() : null;

        bool collected = inventory.TryCollect(maskDefinition, out Mask pickedMask);

        if (collected && debugLogs)
            Debug.Log($"[MaskPickup] Collected mask: {maskDefinition.maskID}", this);

        if (collected && pickedMask != null)
        {
            // Put the new mask into the loadout if there is a free slot.
            inventory.ForceAddToLoadoutForPickup(pickedMask, previouslyEquipped);

            if (controller != null)
            {
                // With maxLoadout 3: an empty loadout equips the new mask; one loaded mask that is
                // worn stays worn; one unworn mask or two loaded masks equip the new one; three
                // loaded masks equip nothing.
                if (loadoutCountBefore == 0)
                {
                    controller.EquipMask(pickedMask);
                }
                else if (loadoutCountBefore == 1 && previouslyEquipped != null)
                {
                    // Keep the mask that is already worn.
                }
                else if (loadoutCountBefore >= 1 && loadoutCountBefore < inventory.MaxLoadout)
                {
                    controller.EquipMask(pickedMask);
                }
            }
        }

        if (collected && persistCollected)
        {
            PlayerPrefs.SetInt(PrefKey, 1);
            PlayerPrefs.Save();
        }

        // Runs whether or not the collect succeeded, so touching the pickup while already owning
        // the mask also uses it up.
        if (destroyOnPickup)
            Destroy(gameObject);
        else
            gameObject.SetActive(false);
    }
}
