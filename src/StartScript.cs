/*
 * Handles the start screen buttons: entering hides the button panel, shows the repos button and
 * swaps the background sprite; the repos button shows the loading bar and loads build-index scene
 * 1 when Params.IsInternetAvailable is true, and otherwise opens the internet panel; exit quits
 * the application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartScript : MonoBehaviour
{
    public Button EnterButton;
    public Button exitButton;
    public GameObject buttonsPanel, reposButton, loadingBar, internetPanel;
    public Image BG;
    public Sprite nextBG;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void onEnterButtonClick()
    {
        buttonsPanel.SetActive(false);
        reposButton.SetActive(true);
        BG.sprite = nextBG;

    }

    public void onReposClick()
    {
        if (Params.IsInternetAvailable == true)
        {
            loadingBar.SetActive(true);
            SceneManager.LoadScene(1);
        }
        else
        {
            internetPanel.SetActive(true);
        }

        
    }
    public void onExitButtonClick()
    {
        Application.Quit();
    }
}
