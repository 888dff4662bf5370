using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a 10%-step health bar (0–100%) for the player's health, based on
/// CurrentHealth / MaxHealth from PlayerHP.
/// Uses 11 sprites: empty → x10% steps of fill → 100%.
/// Attach to the UI Image that displays the bar.
/// </summary>
[RequireComponent(typeof(Image))]
public class HealthBarUI : MonoBehaviour
{
    [Tooltip("11 sprites: [0]=empty, [1]–[9]=fill levels, [10]=full. Assign in Inspector.")]
    [SerializeField] private Sprite[] sprites = new Sprite[11];

    [Tooltip("Leave empty to use the Image on this GameObject.")]
    [SerializeField] private Image targetImage;

    private PlayerHP _playerHP;

    private void Awake()
    {
        if (targetImage == null)
            targetImage = GetComponent<Image>();
    }

    private void Start()
    {
        _playerHP = FindObjectOfType<PlayerHP>();
    }

    private void Update()
    {
        if (targetImage == null || sprites == null || sprites.Length < 11)
            return;

        if (_playerHP == null)
        {
            _playerHP = FindObjectOfType<PlayerHP>();
            if (_playerHP == null)
                return;
        }

        float maxHealth = _playerHP.MaxHealth;
        // Health 46 of 100 gives ratio 0.46, rounded to index 5.
        float ratio = maxHealth > 0f ? Mathf.Clamp01(_playerHP.health / maxHealth) : 0f;

        // Snap to the nearest 10% step
        int spriteIndex = Mathf.Clamp(Mathf.RoundToInt(ratio * 10f), 0, 10);

        // Missing entries leave the last sprite visible.
        if (sprites[spriteIndex] != null)
            targetImage.sprite = sprites[spriteIndex];
    }
}
