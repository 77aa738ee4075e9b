using UnityEngine;
using UnityEngine.SceneManagement;

public class Pause : MonoBehaviour
{
    public GameObject PausePanel;
    
    public void PauseButton()
    {
        // A timeScale of 0 freezes logic driven by deltaTime, such as auto-mining. Button
        // callbacks still run.
        Time.timeScale = 0;
        PausePanel.SetActive(true);
    }

    public void ResumeGame()
    {
        Time.timeScale = 1;
        PausePanel.SetActive(false);
    }

    public void GoToMainMenu()
    {
        // timeScale outlives the scene load, so a paused game must not leave it at 0.
        Time.timeScale = 1;
        // The name must match a scene included in the build settings.
        SceneManager.LoadScene("MainMenu");
    }
}
