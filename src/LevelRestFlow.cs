using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Death transition: the player rests at full health in the resting scene.
/// </summary>
public class LevelRestFlow : MonoBehaviour
{
    /// <summary>
    /// A null scene name loads the scene named resting.
    /// </summary>
    public void GoToRestingFromDeath(string sceneName)
    {
        PlayerHP playerHP = GetComponent<PlayerHP>();
        if (playerHP != null)
            playerHP.RestoreFullHealth();

        SceneManager.LoadScene(sceneName ?? "resting");
    }
}
