/*
 * Tracks the single worn mask and routes attack and update notifications to it. Equipping requires
 * a usable mask that is in the loadout when an inventory exists. It unequips any previous mask,
 * raises MaskEffect base damage and range from zero to the configured values, then enables the new
 * ability. Unequipping removes the ability, charges durability when GameState is not resting, and
 * sets attack stats back to zero. Keys 1 to 3 equip loadout slots, and 0 unequips.
 */
using UnityEngine;

public class MaskController : MonoBehaviour, IRefreshOnSceneLoad
{
    private Mask currentMask;
    private GameState gameState;
    private MaskInventory inventory;
    private MaskEffect maskEffect;

    [Header("Rules")]
    [SerializeField] private int durabilityCostOnSwapOutsideRest = 10;
    [SerializeField] private bool enableHotbarInput = true;

    [Header("Attack gating (any mask enables attack)")]
    [SerializeField] private float maskedBaseDamage = 10f;
    [SerializeField] private float maskedBaseRange = 1f;

    private void Awake()
    {
        gameState = FindObjectOfType<GameState>();

        inventory = GetComponent<MaskInventory>();
        maskEffect = GetComponent<MaskEffect>();

        // Attack starts disabled because no mask is worn: base damage and range are set to zero.
        if (maskEffect != null)
        {
            maskEffect.baseDamage = 0f;
            maskEffect.baseRange = 0f;
            maskEffect.ResetEffect();
        }
    }

    public void EquipMask(Mask newMask)
    {
        if (newMask == null)
            return;

        if (inventory != null && !inventory.IsInLoadout(newMask))
            return;

        if (!newMask.IsUsable())
            return;

        // Equipping the mask already worn returns early, so it neither pays the swap cost nor runs
        // Enable again.
        if (ReferenceEquals(currentMask, newMask))
            return;

        // Swapping straight to another mask goes through the unequip path, so outside rest the old
        // mask loses durabilityCostOnSwapOutsideRest (10 by default).
        if (currentMask != null)
            UnequipCurrentMask();

        currentMask = newMask;

        // Enable “can attack” when a mask is worn.
        if (maskEffect != null)
        {
            maskEffect.baseDamage = maskedBaseDamage;
            maskEffect.baseRange = maskedBaseRange;
            maskEffect.ResetEffect();
        }

        // Runs after ResetEffect, so values the ability writes through ApplyMask are not
        // overwritten by the base reset.
        currentMask.ApplyAbility(gameObject);
    }

    public void UnequipCurrentMask()
    {
        if (currentMask == null)
            return;

        currentMask.RemoveAbility(gameObject);

        // When no GameState was found, no durability is charged.
        if (gameState != null && !gameState.IsResting)
        {
            currentMask.ReduceDurability(durabilityCostOnSwapOutsideRest);
        }

        currentMask = null;

        // Disable attack when nothing is worn.
        if (maskEffect != null)
        {
            maskEffect.baseDamage = 0f;
            maskEffect.baseRange = 0f;
            maskEffect.ResetEffect();
        }
    }

    public Mask GetCurrentMask()
    {
        return currentMask;
    }

    private void Update()
    {
        if (!enableHotbarInput)
            return;

        if (inventory == null)
            return;

        if (Input.GetKeyDown(KeyCode.Alpha1))
            EquipFromLoadoutIndex(0);

        if (Input.GetKeyDown(KeyCode.Alpha2))
            EquipFromLoadoutIndex(1);

        if (Input.GetKeyDown(KeyCode.Alpha3))
            EquipFromLoadoutIndex(2);

        if (Input.GetKeyDown(KeyCode.Alpha0))
            UnequipCurrentMask();
    }

    public void RefreshSceneReferences()
    {
        gameState = FindObjectOfType<GameState>();
    }

    public void EquipFromLoadoutIndex(int index)
    {
        if (inventory == null)
            return;

        if (index < 0 || index >= inventory.Loadout.Count)
            return;

        EquipMask(inventory.Loadout[index]);
    }

    public void NotifyAttack()
    {
        currentMask?.OnAttack();
    }

    public void NotifyUpdate(MaskContext context)
    {
        currentMask?.OnUpdate(context);
    }
}
