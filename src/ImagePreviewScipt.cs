/*
 * Shows one picture. Start passes Params.link and internetPanel to the canvas's ImageParse and
 * starts the download, or shows internetPanel at once when Params reports no connection. Escape
 * and the return button go back to scene artNumber + 2.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ImagePreviewScipt : MonoBehaviour
{
    public GameObject canvas;
    public GameObject internetPanel;
    public Button returnButton;
    private ImageParse parseScript;
    public Text info;
    public GameObject loadText;
    public Sprite[] buttons;
    
    void Update()
    {
        // ImageParse writes the download progress here. When it reaches 1, the loading text is
        // hidden and the value is reset for the next load.
        if (Params.prg == 1)
        {
            loadText.SetActive(false);
            Params.prg = 0;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene(Params.artNumber + 2);
        }
    }

    void Start()
    {
         if (Params.IsInternetAvailable)
            {
            returnButton.image.sprite = buttons[Params.artNumber - 1];
            parseScript = canvas.GetComponent<ImageParse>();
            parseScript.url = Params.link;
            parseScript.internetPanel = internetPanel;

            parseScript.StartCoroutine(parseScript.Parse());

            info.text = Params.text;
            }
        else
        {
            internetPanel.SetActive(true);
        }
    }

    public void onReturnClicked()
    {
        SceneManager.LoadScene(Params.artNumber + 2);
    }
}
