/*
 * Heals at a fixed rate per second on frames when the player is not moving, and drains durability
 * for each tenth of max health actually restored.
 */
using UnityEngine;

public class SilenceMaskRuntime : MaskAbilityRuntime
{
    private float healPerSecond;
    private int durabilityPerTenPercent;
    private float healedSinceTick;

    public void Configure(float healPerSecondWhileIdle, int durabilityPerTenPercentHealed)
    {
        healPerSecond = healPerSecondWhileIdle;
        durabilityPerTenPercent = durabilityPerTenPercentHealed;
    }

    public override void OnUpdate(MaskContext context)
    {
        if (Mask == null || PlayerHP == null)
            return;

        if (!Mask.IsUsable())
            return;

        if (context.IsMoving)
            return;

        float hpHealThisFrame = healPerSecond * context.DeltaTime;
        if (hpHealThisFrame <= 0f)
            return;

        float before = PlayerHP.health;
        PlayerHP.Heal(hpHealThisFrame);
        // Measured from the change in health rather than the requested amount, so healing cut off
        // at max health costs no durability.
        float healedActual = PlayerHP.health - before;

        healedSinceTick += healedActual;

        // Every 10% of max HP healed, drain durability.
        float tenPercentOfMax = PlayerHP.MaxHealth * 0.1f;
        // Example: max health 100 gives a threshold of 10, so 23 healed drains durability twice
        // and keeps 3 for later. The loop stops early once durability reaches zero.
        while (healedSinceTick >= tenPercentOfMax)
        {
            if (Mask.CurrentDurability <= 0)
                break;

            Mask.ReduceDurability(durabilityPerTenPercent);
            healedSinceTick -= tenPercentOfMax;
        }
    }
}
