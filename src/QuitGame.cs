using UnityEngine;

public class QuitGame: MonoBehaviour
{
    // This is actually for the quit button.
    public void Quit()
    {
        // Has no effect inside the editor.
        Application.Quit();
    }
}
