/*
 * Stores a non-negative shield amount that absorbs damage before the rest passes through.
 */
using UnityEngine;

public class MaskShield : MonoBehaviour
{
    [SerializeField] private float currentShield;

    public bool HasShield => currentShield > 0f;

    public void SetShield(float value)
    {
        currentShield = Mathf.Max(0f, value);
    }

    // Returns leftover damage after shield absorption.
    public float Absorb(float incomingDamage)
    {
        if (currentShield <= 0f)
            return incomingDamage;

        // Example: a shield of 30 against 50 damage leaves 0 shield and returns 20. A shield of 50
        // against 30 damage leaves 20 and returns 0.
        float remaining = incomingDamage - currentShield;
        currentShield = Mathf.Max(0f, currentShield - incomingDamage);
        return Mathf.Max(0f, remaining);
    }
}
