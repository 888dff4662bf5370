/*
 * Holds the player's current attack damage and range. ResetEffect copies the base values into
 * them, and ApplyMask overwrites them with values an ability supplies.
 */
using UnityEngine;

public class MaskEffect : MonoBehaviour
{
    public float baseDamage;
    public float baseRange;

    // Current Effect States
    [HideInInspector] public float currentDamage;
    [HideInInspector] public float currentRange;

    private void Start()
    {
        ResetEffect();
    }

    public void OnAttack()
    {
    }

    // Masks Modify these
    public void ApplyMask(float damage, float range)
    {
        currentDamage = damage;
        currentRange = range;
    }

    public void ResetEffect()
    {
        currentDamage = baseDamage;
        currentRange = baseRange;
    }
}
