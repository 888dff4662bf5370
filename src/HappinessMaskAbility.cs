/*
 * Lets the player climb walls while this mask is worn, and keeps attack damage and range at their
 * base values. Enable reuses or adds one HappinessMaskRuntime on the player, binds it to the mask
 * and player, and passes it the wall settings from this asset. Disable acts only on that runtime
 * type: it resets the mask effect and ends any wall climb.
 */
using UnityEngine;

/// <summary>
/// Wall-climb ability; attack stays at base while worn.
/// </summary>
[CreateAssetMenu(menuName = "Mask Ability/Happiness")]
public class HappinessMaskAbility : MaskAbility
{
    [SerializeField] private LayerMask wallLayers;
    [SerializeField] private float wallCheckDistance = 0.6f;
    /// <summary>
    /// Negative, so a wall slide moves the player downward, at 2 units per second if the runtime
    /// uses it as a velocity.
    /// </summary>
    [SerializeField] private float wallSlideSpeed = -2f;
    [SerializeField] private float wallJumpHorizontalForce = 8f;
    [SerializeField] private float wallJumpVerticalForce = 12f;

    public override MaskAbilityRuntime Enable(GameObject player, Mask mask)
    {
        // Reusing an existing component means that wearing the mask again does not stack a second
        // runtime on the player.
        HappinessMaskRuntime runtime = player.GetComponent<HappinessMaskRuntime>();
        if (runtime == null)
            runtime = player.AddComponent<HappinessMaskRuntime>();

        runtime.Initialize(mask, player);
        runtime.Configure(wallLayers, wallCheckDistance, wallSlideSpeed, wallJumpHorizontalForce, wallJumpVerticalForce);

        if (runtime.MaskEffect != null)
            runtime.MaskEffect.ApplyMask(runtime.MaskEffect.baseDamage, runtime.MaskEffect.baseRange);

        return runtime;
    }

    public override void Disable(GameObject player, Mask mask, MaskAbilityRuntime activeRuntime)
    {
        // Only resets stats for a matching runtime type; the climb ends with the mask.
        if (activeRuntime is HappinessMaskRuntime happiness)
        {
            if (happiness.MaskEffect != null)
                happiness.MaskEffect.ResetEffect();

            if (happiness.Movement != null)
                happiness.Movement.SetIsWallClimbing(false);
        }
    }
}
