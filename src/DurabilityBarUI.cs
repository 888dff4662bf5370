using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a 10%-step durability bar (0–100%) for the mask of this GameObject, based on
/// CurrentDurability / MaxDurability from MaskInventory (same as MaskController).
/// Uses 11 sprites: empty/unavailable, then empty→full in 10% steps.
/// Attach to the UI Image that displays the bar. You can have multiple: one per mask
/// by assigning a different Mask Definition on each.
/// </summary>
[RequireComponent(typeof(Image))]
public class DurabilityBarUI : MonoBehaviour
{
    [Tooltip("11 sprites: [0]=empty/not owned, [1]–[9]=fill, [10]=full. Assign in Inspector.")]
    [SerializeField] private Sprite[] sprites = new Sprite[11];

    [Tooltip("Which mask this bar is for (e.g. AngryDef, AnxietyDef). Required.")]
    [SerializeField] private MaskDefinition maskDefinition;

    [Tooltip("Leave empty to use the Image on this GameObject.")]
    [SerializeField] private Image targetImage;

    private MaskInventory _inventory;

    private void Awake()
    {
        if (targetImage == null)
            targetImage = GetComponent<Image>();
    }

    private void Start()
    {
        _inventory = FindObjectOfType<MaskInventory>();
    }

    private void Update()
    {
        // Fewer than 11 sprites would make index 10 out of range, so the bar stays unchanged.
        if (targetImage == null || sprites == null || sprites.Length < 11)
            return;
        if (_inventory == null)
        {
            // The inventory is looked up again each frame until found, so it may appear after this
            // bar.
            _inventory = FindObjectOfType<MaskInventory>();
            if (_inventory == null)
                return;
        }

        float t = 0f; // 0 = not owned (empty), otherwise durability ratio
        if (maskDefinition != null && !string.IsNullOrEmpty(maskDefinition.maskID))
        {
            var owned = _inventory.GetOwnedById(maskDefinition.maskID);
            // A zero maximum would divide by zero, so it falls back to the empty sprite.
            if (owned != null && owned.MaxDurability > 0)
            {
                t = Mathf.Clamp01((float)owned.CurrentDurability / owned.MaxDurability);
            }
        }

        // Snap to 10% steps
        int spriteIndex = Mathf.Clamp(Mathf.RoundToInt(t * 10f), 0, 10);
        // A missing sprite keeps the previous one rather than clearing the image.
        if (sprites[spriteIndex] != null)
            targetImage.sprite = sprites[spriteIndex];
    }
}
