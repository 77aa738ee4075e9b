/*
 * Drives the main menu buttons: Play loads the "Game" scene, Exit quits, and the credit buttons
 * show or hide CreditPanel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public GameObject CreditPanel;

    public void PlayButton()
    {
        SceneManager.LoadScene("Game");
    }

    public void CredButton()
    {
        CreditPanel.SetActive(true);
    }

    public void ExitButton()
    {
        Application.Quit();
    }

    public void CredExit()
    {
        CreditPanel.SetActive(false);

    }
}
