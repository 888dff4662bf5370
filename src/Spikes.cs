using UnityEngine;
using System.Collections;

public class Spikes : MonoBehaviour
{
    [Header("Spike Settings")]
    [SerializeField] private float spikeDamage = 20f; 
    [SerializeField] private float stunDuration = 1.0f; 
    [SerializeField] private bool debugLogs = true;

    void OnTriggerEnter2D(Collider2D other)
    {
        // Only react to the Player
        if (!other.CompareTag("Player")) return;

        PlayerHP playerHP = other.GetComponent<PlayerHP>();
        PlayerMovementRe movement = other.GetComponent<PlayerMovementRe>();
        Rigidbody2D rb = other.GetComponent<Rigidbody2D>();

        // Missing any component stops the hazard from acting at all, damage included.
        if (playerHP == null || movement == null || rb == null) return;

        // Apply damage to HP
        playerHP.ApplySpikeDamage(spikeDamage);

        // Start lockout and teleport
        StartCoroutine(SpikeRoutine(other.transform, movement, rb, playerHP));
    }

    IEnumerator SpikeRoutine(Transform player, PlayerMovementRe movement, Rigidbody2D rb, PlayerHP hp)
    {
        // 1. Lockout: Disable movement immediately to stop input/physics
        movement.enabled = false;
        
        // 2. Clear Forces: Stop any falling velocity
        rb.velocity = Vector2.zero;

        // 3. Wait for the "Lockout" period (can be 0 for truly instant)
        yield return new WaitForSeconds(stunDuration);

        // 4. Teleport within the frame
        // This moves both Physics Position (rb) and Transform (Visual)
        Vector3 respawnPos = hp.GetSpikeRespawnPosition();
        
        if (debugLogs)
        {
            Debug.Log($"[Spikes] Teleporting player from {player.position} to {respawnPos}", this);
        }
        
        // Both positions are set so the rigidbody and transform agree within this frame.
        rb.position = respawnPos;
        player.position = respawnPos;

        // 5. Restore movement
        movement.enabled = true;
    }
}
