/*
 * Configure stores the shield amount and cost. ActivateShield, called on enable, sets a MaskShield
 * on the player to that amount and pays the cost.
 */
using UnityEngine;

public class SadnessMaskRuntime : MaskAbilityRuntime
{
    private float shieldValue;
    private int cost;

    public void Configure(float shieldValue, int durabilityCost)
    {
        this.shieldValue = shieldValue;
        cost = durabilityCost;
    }

    public void ActivateShield()
    {
        if (Mask == null)
            return;

        if (!Mask.IsUsable())
            return;

        // With a cost of 50, a mask at 40 durability raises no shield. A mask at 50 raises it,
        // drops to 0 and becomes unusable.
        if (Mask.CurrentDurability < cost)
            return;

        MaskShield shield = GetComponent<MaskShield>();
        if (shield == null)
            shield = gameObject.AddComponent<MaskShield>();

        shield.SetShield(shieldValue);
        Mask.ReduceDurability(cost);

        // Keep damage/range at base while the shield mask is worn.
        if (MaskEffect != null)
            MaskEffect.ApplyMask(MaskEffect.baseDamage, MaskEffect.baseRange);
    }
}
