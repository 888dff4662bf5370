/*
 * Asset holding a mask's identifier, icon, maximum durability and ability. MaskInventory treats
 * maskID as the key that makes an owned mask unique.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Masks/Mask Definition")]
public class MaskDefinition : ScriptableObject
{
    public string maskID = "Sad Mask";

    [Header("Display")]
    [Tooltip("Icon shown in the backpack / inventory UI. Assign in the Mask Definition asset.")]
    public Sprite icon;

    public int maxDurability = 100;

    public MaskAbility ability;
}
