/*
 * Asset base for abilities. Enable may return a runtime, which Disable receives later.
 */
using UnityEngine;

public abstract class MaskAbility : ScriptableObject
{
    public abstract MaskAbilityRuntime Enable(GameObject player, Mask mask);
    public abstract void Disable(GameObject player, Mask mask, MaskAbilityRuntime activeRuntime);
}
