/*
 * Genre menu: each genre button records Params.artNumber and opens that genre's scene, and Escape
 * returns to scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuScript : MonoBehaviour
{
    public Image mf;
    public Image mf_index;
    public Sprite[] mfSprites = new Sprite[5];

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene(0);
        }
    }


    /// <summary>
    /// Every caller passes a sceneNumber equal to artNumber + 2, the scene that other scripts
    /// reload to return to a genre. artNumber also indexes mfSprites, so indices 1 to 4 must exist.
    /// </summary>
    private void GenreChoice(int artNumber, int sceneNumber)
    {
        mf_index.sprite = mfSprites[artNumber];
        mf_index.gameObject.SetActive(true);
        Params.artNumber = artNumber;
        SceneManager.LoadScene(sceneNumber);
    }

    public void onZhivClick()
    {
        GenreChoice(1, 3);
    }

    public void onGraphicsClick()
    {
        GenreChoice(2, 4);
    }
 
    public void onSculptureClick()
    {
        GenreChoice(3, 5);
    }

    public void onDPIClick()
    {
        GenreChoice(4, 6);
    }

    public void onAboutClick()
    {
        Params.artNumber = -1;
        SceneManager.LoadScene(2);
    }

    public void onExitButtonClick()
    {
        Application.Quit();
    }
}
