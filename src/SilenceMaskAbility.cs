/*
 * Heals the player while standing still. Enable reuses or adds a SilenceMaskRuntime, gives it the
 * heal rate and the durability cost per tenth of max health healed, and resets current damage and
 * range to base values. Disable resets the MaskEffect only when the runtime passed in is a
 * SilenceMaskRuntime.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Mask Ability/Silence")]
public class SilenceMaskAbility : MaskAbility
{
    [Header("Config")]
    [SerializeField] private float healPerSecondWhileIdle = 5f;
    [SerializeField] private int durabilityPerTenPercentHealed = 20;

    public override MaskAbilityRuntime Enable(GameObject player, Mask mask)
    {
        SilenceMaskRuntime runtime = player.GetComponent<SilenceMaskRuntime>();
        if (runtime == null)
            runtime = player.AddComponent<SilenceMaskRuntime>();

        runtime.Initialize(mask, player);
        runtime.Configure(healPerSecondWhileIdle, durabilityPerTenPercentHealed);

        if (runtime.MaskEffect != null)
            runtime.MaskEffect.ApplyMask(runtime.MaskEffect.baseDamage, runtime.MaskEffect.baseRange);

        return runtime;
    }

    public override void Disable(GameObject player, Mask mask, MaskAbilityRuntime activeRuntime)
    {
        if (activeRuntime is SilenceMaskRuntime silence && silence.MaskEffect != null)
            silence.MaskEffect.ResetEffect();
    }
}
