/*
 * Copies damage and range from a MaskEffect on the same GameObject into its own public fields
 * every frame, and forwards attacks to that MaskEffect.
 */
using UnityEngine;

public class AlternativeMaskEffect : MonoBehaviour
{
    [Header("Base Stats")]
    public float baseDamage = 10f;
    public float baseRange = 1f;

    private MaskEffect maskEffect;

    [Header("Current Stats")]
    public float currentDamage;
    public float currentRange;

    void Start()
    {
        maskEffect = GetComponent<MaskEffect>();
        ApplyEffect();
    }

    void Update()
    {
        ApplyEffect();
    }

    public void ApplyEffect()
    {
        // Without a MaskEffect, the base values are copied every frame, so base values edited at
        // runtime appear in the current fields on the next frame.
        if (maskEffect == null)
        {
            currentDamage = baseDamage;
            currentRange = baseRange;
            return;
        }

        currentDamage = maskEffect.currentDamage;
        currentRange = maskEffect.currentRange;
    }

    public void OnAttack()
    {
        if (maskEffect != null)
            maskEffect.OnAttack();
    }
}
