/*
 * Enables a double jump by reusing or adding a ShameMaskRuntime and setting its force multiplier
 * and per-jump durability cost. Disable resets the MaskEffect only when it is given a
 * ShameMaskRuntime.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Mask Ability/Shame")]
public class ShameMaskAbility : MaskAbility
{
    [SerializeField] private float doubleJumpForceMultiplier = 1f;
    [SerializeField] private int durabilityPerDoubleJump = 10;

    public override MaskAbilityRuntime Enable(GameObject player, Mask mask)
    {
        ShameMaskRuntime runtime = player.GetComponent<ShameMaskRuntime>();
        if (runtime == null)
            runtime = player.AddComponent<ShameMaskRuntime>();

        runtime.Initialize(mask, player);
        runtime.Configure(doubleJumpForceMultiplier, durabilityPerDoubleJump);

        // Puts current damage and range back to their base values while this mask is worn.
        if (runtime.MaskEffect != null)
            runtime.MaskEffect.ApplyMask(runtime.MaskEffect.baseDamage, runtime.MaskEffect.baseRange);

        return runtime;
    }

    public override void Disable(GameObject player, Mask mask, MaskAbilityRuntime activeRuntime)
    {
        if (activeRuntime is ShameMaskRuntime shame && shame.MaskEffect != null)
            shame.MaskEffect.ResetEffect();
    }
}
