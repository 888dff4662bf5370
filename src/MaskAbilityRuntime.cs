/*
 * Base component for per-mask ability behaviour on the player. Initialize must run first: it
 * stores the owning Mask and caches the player's components, and any of those is null if the
 * component is absent. Subclasses override OnAttack and OnUpdate, which Mask calls only while it
 * is usable.
 */
using UnityEngine;

public abstract class MaskAbilityRuntime : MonoBehaviour
{
    public Mask Mask { get; private set; }
    public MaskController Controller { get; private set; }
    public MaskInventory Inventory { get; private set; }
    public MaskEffect MaskEffect { get; private set; }
    public PlayerHP PlayerHP { get; private set; }
    public PlayerMovementRe Movement { get; private set; }
    public Rigidbody2D Body { get; private set; }

    public void Initialize(Mask mask, GameObject player)
    {
        Mask = mask;
        Controller = player.GetComponent<MaskController>();
        Inventory = player.GetComponent<MaskInventory>();
        MaskEffect = player.GetComponent<MaskEffect>();
        PlayerHP = player.GetComponent<PlayerHP>();
        Movement = player.GetComponent<PlayerMovementRe>();
        Body = player.GetComponent<Rigidbody2D>();
    }

    public virtual void OnAttack()
    {
    }

    public virtual void OnUpdate(MaskContext context)
    {
    }
}
