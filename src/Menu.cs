using UnityEngine;

public class Menu: MonoBehaviour
{
    public GameObject[] pauseMenu;

    // When the game starts, the cursor will be locked and hidden then a loop to hide all the pauseMenu elements

    void Start()
    {
        // Locks and hides the cursor for play; PauseGame and ResumeGame switch it back and forth.
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
 

        foreach (var item in pauseMenu)
        {
            item.SetActive(false);
        }
        
    }

    // Continuously check for ESC key input

    void Update()
    {
        // If ESC key is pressed, show pause menu
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape only opens the menu; closing it is left to ResumeGame. Pressing again while
            // paused re-runs the pause.
            foreach (var item in pauseMenu)
            {
                item.SetActive(true);
            }
            PauseGame();
        }
    }

    void PauseGame()
    {
        // Time.timeScale 0 stops scaled time and physics, but Update still runs, so input keeps
        // being read.
        Time.timeScale = 0; // Freeze the game
        Cursor.lockState = CursorLockMode.None; // Unlock the cursor to show mouse pointer
        Cursor.visible = true;
    }
}
