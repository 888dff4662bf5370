/*
 * Sets MaskEffect damage and range to fixed values on enable and resets them to base on disable.
 * It creates no runtime.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Mask Ability/Legacy/Sad (Damage+Range)")]
public class SadMaskAbility : MaskAbility
{
    /// <summary>
    /// These values replace the current damage and range rather than adding to them, because
    /// ApplyMask overwrites both.
    /// </summary>
    public float damageBonus = 25f;
    public float rangeBonus = 3f;

    public override MaskAbilityRuntime Enable(GameObject player, Mask mask)
    {
        MaskEffect effect = player.GetComponent<MaskEffect>();
        if (effect != null)
            effect.ApplyMask(damageBonus, rangeBonus);

        return null;
    }

    public override void Disable(GameObject player, Mask mask, MaskAbilityRuntime activeRuntime)
    {
        MaskEffect effect = player.GetComponent<MaskEffect>();
        if (effect != null)
            effect.ResetEffect();
    }
}
