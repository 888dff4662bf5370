/*
 * On enable, reuses or adds a SadnessMaskRuntime on the player, sets it up and raises a shield at
 * once. Each equip with enough durability therefore spends durabilityCostOnShield. Disable leaves
 * any MaskShield and its remaining value in place.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Mask Ability/Sadness")]
public class SadnessMaskAbility : MaskAbility
{
    [SerializeField] private float shieldValue = 50f;
    [SerializeField] private int durabilityCostOnShield = 50;

    public override MaskAbilityRuntime Enable(GameObject player, Mask mask)
    {
        SadnessMaskRuntime runtime = player.GetComponent<SadnessMaskRuntime>();
        if (runtime == null)
            runtime = player.AddComponent<SadnessMaskRuntime>();

        runtime.Initialize(mask, player);
        runtime.Configure(shieldValue, durabilityCostOnShield);
        runtime.ActivateShield();
        return runtime;
    }

    public override void Disable(GameObject player, Mask mask, MaskAbilityRuntime activeRuntime)
    {
    }
}
