using UnityEngine;
using System.Collections;

public class PlayerHP : MonoBehaviour
{
    [Header("Health Settings")]
    [SerializeField] private float maxHealth = 100f;
    [SerializeField] private float invincibilityDuration = 1.5f;
    [SerializeField] private float blinkInterval = 0.1f;

    [Header("Recovery Settings")]
    [SerializeField] private float recoveryDelay = 5f;
    [SerializeField] private float recoveryRate = 5f;

    [Header("Physics Response")]
    [SerializeField] private float hitbackForce = 2.5f;

    public float health;
    private bool isInvincible = false;

    // Components
    private SpriteRenderer spriteRenderer;
    private Rigidbody2D rb;
    private PlayerMovementRe movement;
    private float lastDamageTime;

    // Spike respawn point - saved when player touches SaveMarker
    private Vector3 spikeRespawnPosition;
    private bool hasSpikeRespawn = false;

    // Public get-only property to access MaxHealth from UI without allowing external modification
    public float MaxHealth => maxHealth;

    void Start()
    {
        health = maxHealth;
        spriteRenderer = GetComponent<SpriteRenderer>();
        rb = GetComponent<Rigidbody2D>();
        movement = GetComponent<PlayerMovementRe>();
        
        // Initialize spike respawn to spawn point - will be updated when player touches SaveMarker
        spikeRespawnPosition = transform.position;
    }

    void Update()
    {
        // Die runs every frame while health stays at zero, until the scene changes.
        if (health <= 0) Die();
        HandleRecovery();
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Check if the object that entered is a DamageSource (Fish, Spike, etc.)
        IDamageSource source = collision.GetComponent<IDamageSource>();

        // Invincibility is checked here and again in TakeDamage; a hazard that stays inside the
        // trigger does not hit again, because only entering counts.
        if (source != null && !isInvincible)
        {
            // Calculate knockback direction: Pushes away from the damage source
            Vector2 direction = (transform.position - collision.transform.position).normalized;
            
            // Pull damage from the source script instead of hardcoding it here
            TakeDamage(source.GetDamageValue(), direction);
        }
    }

    public void TakeDamage(float damage, Vector2 direction)
    {
        if (isInvincible) return;

        // Shield absorbs damage first; only remainder reduces health (and feeds recovery delay)
        var shield = GetComponent<MaskShield>();
        if (shield != null && shield.HasShield)
        {
            damage = shield.Absorb(damage);
            // A fully absorbed hit neither resets the recovery timer nor grants invincibility, so
            // the next hit lands at once.
            if (damage <= 0f) return; // All absorbed, no invincibility or knockback
        }

        // Apply damage
        health = Mathf.Clamp(health - damage, 0, maxHealth);
        lastDamageTime = Time.time; // Reset recovery timer

        // Apply physics knockback as an impulse
        if (rb != null)
        {
            rb.AddForce(direction * hitbackForce, ForceMode2D.Impulse);
        }

        // Trigger i-frames and flashing
        // Only start invincibility if the player is still alive
        if (health > 0)
            StartCoroutine(InvincibilityRoutine());
    }

    void Die()
    {
        var flow = GetComponent<LevelRestFlow>();
        if (flow != null)
        {
            // LevelRestFlow handles the death transition when present; otherwise the scene named
            // resting loads directly.
            flow.GoToRestingFromDeath(null);
            return;
        }
        UnityEngine.SceneManagement.SceneManager.LoadScene("resting");
    }

    void HandleRecovery()
    {
        // Regenerate health once the recovery delay has passed since the last hit
        if (Time.time - lastDamageTime > recoveryDelay && health < maxHealth)
        {
            health = Mathf.Clamp(health + (recoveryRate * Time.deltaTime), 0, maxHealth);
        }
    }

    IEnumerator InvincibilityRoutine()
    {
        isInvincible = true;
        if (movement != null) movement.SetIsHurt(true);

        float elapsed = 0;
        // Elapsed counts intervals, not real time: 1.5 / 0.1 gives 15 toggles. A blinkInterval of
        // zero would never end the loop.
        while (elapsed < invincibilityDuration)
        {
            spriteRenderer.enabled = !spriteRenderer.enabled;
            yield return new WaitForSeconds(blinkInterval);
            elapsed += blinkInterval;
        }

        // The sprite is forced visible since an odd toggle count would leave it hidden.
        spriteRenderer.enabled = true;
        isInvincible = false;
        if (movement != null) movement.SetIsHurt(false);
    }

    public void Heal(float amount)
    {
        health = Mathf.Clamp(health + amount, 0, maxHealth);
    }

    public void RestoreFullHealth()
    {
        health = maxHealth;
    }

    /// <summary>
    /// Set spike respawn position when player touches SaveMarker (spike respawn point).
    /// </summary>
    public void SetSpikeRespawn(Vector3 position)
    {
        spikeRespawnPosition = position;
        hasSpikeRespawn = true;
        Debug.Log($"[PlayerHP] Spike respawn point saved: {position} (current position: {transform.position})", this);
    }

    /// <summary>
    /// Get the current spike respawn position.
    /// </summary>
    public Vector3 GetSpikeRespawnPosition()
    {
        // If no save point was set, use current position as fallback
        if (!hasSpikeRespawn)
        {
            Debug.LogWarning($"[PlayerHP] No spike respawn point set! Using current position: {transform.position}", this);
            // Without a save point, respawning leaves the player where they are.
            return transform.position;
        }
        
        Debug.Log($"[PlayerHP] Getting spike respawn position: {spikeRespawnPosition} (current position: {transform.position})", this);
        return spikeRespawnPosition;
    }

    /// <summary>
    /// Apply damage from spike hits (no knockback).
    /// </summary>
    public void ApplySpikeDamage(float damage)
    {
        // Don't apply damage if already invincible (prevents multiple spike hits)
        if (isInvincible) return;

        // Shield absorbs damage first
        var shield = GetComponent<MaskShield>();
        if (shield != null && shield.HasShield)
        {
            damage = shield.Absorb(damage);
            if (damage <= 0f) return; // All absorbed
        }

        // Apply damage
        health = Mathf.Clamp(health - damage, 0, maxHealth);
        lastDamageTime = Time.time; // Reset recovery timer

        // Start invincibility after spike hit (but only if still alive)
        if (health > 0)
            StartCoroutine(InvincibilityRoutine());
    }
}
