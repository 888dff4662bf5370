/*
 * Wraps a MaskDefinition with per-instance durability and the runtime component its ability
 * creates. Durability starts at the definition's maximum. ReduceDurability floors it at zero, and
 * AddDurability clamps it between zero and that maximum. At zero the mask is unusable, which
 * blocks ApplyAbility and stops OnAttack and OnUpdate from reaching the runtime. The runtime
 * returned by the ability's Enable is kept until RemoveAbility passes it to Disable and then
 * destroys it.
 */
using System;
using UnityEngine;

[Serializable]
public class Mask
{
    private MaskDefinition definition;
    private int currentDurability;
    private MaskAbilityRuntime activeRuntime;

    public string ID => definition.maskID;
    public int CurrentDurability => currentDurability;
    public int MaxDurability => definition.maxDurability;
    public MaskAbility Ability => definition.ability;
    public MaskDefinition Definition => definition;

    public Mask(MaskDefinition definition)
    {
        this.definition = definition;
        currentDurability = definition.maxDurability;
    }

    public bool IsUsable()
    {
        return currentDurability > 0;
    }

    public void ApplyAbility(GameObject player)
    {
        if (!IsUsable())
            return;

        if (definition.ability == null)
            return;

        activeRuntime = definition.ability.Enable(player, this);
    }

    public void RemoveAbility(GameObject player)
    {
        if (definition.ability != null)
            definition.ability.Disable(player, this, activeRuntime);

        if (activeRuntime != null)
        {
            UnityEngine.Object.Destroy(activeRuntime);
            activeRuntime = null;
        }
    }

    public void ReduceDurability(int amount)
    {
        // Example: 5 durability minus 10 gives -5, which is floored to 0.
        currentDurability = Mathf.Max(0, currentDurability - amount);
    }

    public void Repair()
    {
        currentDurability = definition.maxDurability;
    }

    public void AddDurability(int amount)
    {
        currentDurability = Mathf.Clamp(currentDurability + amount, 0, definition.maxDurability);
    }

    public void OnAttack()
    {
        if (activeRuntime != null && IsUsable())
            activeRuntime.OnAttack();
    }

    public void OnUpdate(MaskContext context)
    {
        if (activeRuntime != null && IsUsable())
            activeRuntime.OnUpdate(context);
    }
}
