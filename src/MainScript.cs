/*
 * Shared button and Escape handlers for the gallery scenes. Picture buttons copy a link and a text
 * from Params.pictures and open the preview scene 7.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainScript : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // From scene 7, Escape returns to the genre scene artNumber + 2, which matches
            // MenuScript's numbering (artNumber 3 gives scene 5). From any other scene it goes to
            // scene 1.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex != 7 ? 1 : Params.artNumber + 2);
        }
    }

    public void  onReposButtonClick()
    {
        SceneManager.LoadScene(1);
    }

    public void onAboutButtonClick()
    {
        SceneManager.LoadScene(8);
    }

    public void onReturnClick()
    {
        SceneManager.LoadScene(Params.artNumber + 2);
    }

    public void ButtonClick(string key)
    {
        Params.link = Params.pictures[key][0];
        Params.text = Params.pictures[key][1];
        SceneManager.LoadScene(7);
    }

    public void OnExitClick()
    {
        Application.Quit();
    }

    public void OnUpdateClick()
    {
        if (Params.IsInternetAvailable)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
}
