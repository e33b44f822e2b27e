/*
 * Main menu buttons: LoadGame plays the click sound and loads the "Root_Factory" scene, Settings
 * only plays the click, and Exit quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public AudioSource click;

    public void LoadGame()
    {
        click.Play();
        SceneManager.LoadScene("Root_Factory");
    }

    public void Settings()
    {
        click.Play();
    }

    public void Exit()
    {
        Application.Quit();
    }

}
