/*
 * Downloads the image at url, puts it on this object's renderer material and on the Image im, and
 * sizes im to the picture's aspect ratio. ImagePreviewScipt must set url and internetPanel before
 * it starts Parse as a coroutine. If the download fails, internetPanel is shown and the coroutine
 * stops.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ImageParse : MonoBehaviour
{
    private const float HEIGHT = 336.5725f;
    private const float WIDTH = 440.5214f;
    private const float POSx = -155.7f;
    private const float POSy = -150f;

    public Image im;
    public string url;
    public GameObject internetPanel;

    private RectTransform rectTransform;
 
    public IEnumerator Parse()
    {
        rectTransform = im.GetComponent<RectTransform>();

        using (WWW www = new WWW(url))
        {
            yield return www;
            if (www.error != null)
            {
                internetPanel.SetActive(true);
                yield break;
            }
            Params.prg = www.progress;
            Texture2D texture = www.texture;
            Renderer r = GetComponent<Renderer>();
            r.material.mainTexture = texture;
            im.material = r.material;

            float width;

            // This is the width im would have at height HEIGHT. For example, an 800x600 texture
            // gives 448.76, which is above WIDTH, so the else branch sets a size of 314.13 by
            // 235.60075.
            width = texture.width * HEIGHT / texture.height;

            if (width < WIDTH)
            {
                rectTransform.sizeDelta = new Vector2(texture.width * HEIGHT / texture.height * 0.8f, 269.25803f);
            }
            else
            {
                rectTransform.sizeDelta = new Vector2(texture.width * HEIGHT / texture.height * 0.7f, 235.60075f);
            }
        }
	}
}
