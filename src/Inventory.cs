/*
 * Toggles a backpack UI with the B key. Opening activates every assigned panel, freezes game time
 * by setting timeScale to zero and frees the cursor, and closing reverses all three. The isOpen
 * flag means repeated open or close calls do nothing, and Start puts the game into the closed
 * state with a locked, hidden cursor.
 */
using UnityEngine;

public class Inventory : MonoBehaviour
{
    [Tooltip("UI panels to show when the backpack is open (e.g. the main inventory/backpack panel).")]
    public GameObject[] pauseMenu;

    bool isOpen;

    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;

        isOpen = false;
        foreach (GameObject ui in pauseMenu)
        {
            if (ui != null)
                ui.SetActive(false);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.B))
        {
            ToggleBackpack();
        }
    }

    public void OpenBackpack()
    {
        if (isOpen) return; // prevent spam

        isOpen = true;
        foreach (GameObject ui in pauseMenu)
        {
            if (ui != null)
                ui.SetActive(true);
        }
        // Update still runs while timeScale is zero, so pressing B can close the backpack during
        // the pause.
        Time.timeScale = 0f;

        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }

    public void CloseBackpack()
    {
        if (!isOpen) return;

        isOpen = false;
        foreach (GameObject ui in pauseMenu)
        {
            if (ui != null)
                ui.SetActive(false);
        }
        Time.timeScale = 1f;

        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    public void ToggleBackpack()
    {
        if (isOpen)
            CloseBackpack();
        else
            OpenBackpack();
    }

    public bool IsOpen => isOpen;
}
