using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class GameUI : MonoBehaviour
{
    [SerializeField]
    private GameObject pausemenu;

    public AudioSource click;

    // Update is called once per frame
    void Update()
    {
        // Escape freezes gameplay by setting timeScale to 0. Resume and Menu below restore it.
        if (Input.GetKeyDown("escape"))
        {
            Time.timeScale = 0;
            pausemenu.SetActive(true);
        }
    }

    public void Resume()
    {
        click.Play();
        pausemenu.SetActive(false);
        Time.timeScale = 1;
    }

    public void Menu()
    {
        click.Play();
        Time.timeScale = 1;
        // The scene name must match a scene in the build settings.
        SceneManager.LoadScene("Main Menu");
    }

}
