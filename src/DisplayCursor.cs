using UnityEngine;

public class DisplayCursor : MonoBehaviour
{
    /// <summary>
    /// Cursor settings are global and persist until another script changes them.
    /// </summary>
    void Start()
    {
        // Unlock the mouse from the window
        Cursor.lockState = CursorLockMode.None;

        // Display the mouse cursor
        Cursor.visible = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
