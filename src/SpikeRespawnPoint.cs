using UnityEngine;

/// <summary>
/// Attach to a GameObject with a Trigger Collider2D to act as a save/respawn point for spikes.
/// When the player touches this, it will update their spike respawn position.
/// </summary>
public class SpikeRespawnPoint : MonoBehaviour
{
    [Header("Respawn Position")]
    [Tooltip("Optional: Drag a child GameObject here to use its position. If null, uses this GameObject's position.")]
    [SerializeField] private Transform respawnPositionTransform;

    [Header("Debug")]
    [SerializeField] private bool debugLogs = true;

    /// <summary>
    /// Get the world space position where the player will respawn.
    /// Uses the assigned respawnPositionTransform, or this GameObject's transform if none assigned.
    /// </summary>
    private Vector3 GetRespawnPosition()
    {
        if (respawnPositionTransform != null)
        {
            // An assigned child transform overrides this object's own position.
            return respawnPositionTransform.position;
        }
        return transform.position;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Check if the player touched this save point
        if (!other.CompareTag("Player")) return;

        PlayerHP playerHP = other.GetComponent<PlayerHP>();
        if (playerHP == null) return;

        // Get the respawn position (either from assigned transform or this GameObject's position)
        Vector3 respawnPos = GetRespawnPosition();
        
        // Update the player's spike respawn position
        playerHP.SetSpikeRespawn(respawnPos);
        
        if (debugLogs)
        {
            Debug.Log($"[SpikeRespawnPoint] Player touched save point. Set respawn position to {respawnPos} (Player was at {other.transform.position})", this);
        }
    }
}
