/*
 * Allows one extra jump per airborne period. Landing clears the flag. A Space press while airborne
 * with the jump unused calls ExternalJump with jumpForce times the multiplier and charges
 * durability.
 */
using UnityEngine;

public class ShameMaskRuntime : MaskAbilityRuntime
{
    private float forceMultiplier = 1f;
    private bool usedDoubleJump;
    private int durabilityCost;

    public void Configure(float doubleJumpForceMultiplier, int durabilityPerDoubleJump)
    {
        forceMultiplier = doubleJumpForceMultiplier;
        durabilityCost = durabilityPerDoubleJump;
    }

    public override void OnUpdate(MaskContext context)
    {
        if (Movement == null || Mask == null)
            return;

        if (!Mask.IsUsable())
            return;

        // Checked before the key, so pressing Space while grounded never triggers the extra jump.
        if (context.IsGrounded)
        {
            usedDoubleJump = false;
            return;
        }

        if (!usedDoubleJump && Input.GetKeyDown(KeyCode.Space))
        {
            Movement.ExternalJump(Movement.jumpForce * forceMultiplier);
            usedDoubleJump = true;
            Mask.ReduceDurability(durabilityCost);
        }
    }
}
