using UnityEngine;

public class ResumeGame: MonoBehaviour
{
    public GameObject[] pauseMenu;

    public void Resume()
    {
        foreach (var item in pauseMenu)
        {
            item.SetActive(false);
        }
        // Must match the value PauseGame set to zero, or play stays frozen.
        Time.timeScale = 1f; // Unfreeze the game
        Cursor.lockState = CursorLockMode.Locked; // Lock the cursor back to the center
        Cursor.visible = false;
    }

}
