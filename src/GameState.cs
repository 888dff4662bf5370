using UnityEngine;

/// <summary>
/// Per-scene state: a resting scene makes swaps free and allows loadout changes and repairs.
/// </summary>
public class GameState : MonoBehaviour
{
    [SerializeField] private bool isResting;

    public bool IsResting => isResting;

    /// <summary>
    /// The player outlives the scene it found its GameState in, so a new GameState hands itself on.
    /// </summary>
    private void Awake()
    {
        foreach (MonoBehaviour behaviour in FindObjectsOfType<MonoBehaviour>())
        {
            if (behaviour is IRefreshOnSceneLoad refresh)
                refresh.RefreshSceneReferences();
        }
    }
}
