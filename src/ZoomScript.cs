/*
 * Pinch-zooms and pans one UI image from touch input each frame. A two-finger pinch scales the
 * image between 1 and 3 and moves it with the fingers' midpoint. Once a pinch has scaled it, one
 * or two fingers drag it instead. Lifting every finger restores the starting scale, position and
 * flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZoomScript : MonoBehaviour
{
    public Image mainImage;
    private Vector3 zoom;
    private bool twoTouch, oneTouch = true;

    // Update is called once per frame
    public void Update()
    {
        if (Input.touchCount == 2 && oneTouch == true)
        {
            Touch tZero = Input.GetTouch(0);
            Touch tOne = Input.GetTouch(1);

            Vector2 tZeroPrevious = tZero.position - tZero.deltaPosition;
            Vector2 tOnePrevious = tOne.position - tOne.deltaPosition;

            Vector3 difPosPrevious = new Vector3((tZeroPrevious.x + tOnePrevious.x) / 2, (tZeroPrevious.y + tOnePrevious.y) / 2);
            Vector3 difPosCurrent = new Vector3((tZero.position.x + tOne.position.x) / 2, (tZero.position.y + tOne.position.y) / 2);

            difPosCurrent = difPosCurrent - difPosPrevious;

            // Fingers moving from 300 to 250 pixels apart give (300 - 250) / 100 = 0.5, shrinking
            // zoom by 0.5; spreading them gives a negative value and enlarges it.
            float difference = ((tZeroPrevious - tOnePrevious).magnitude - (tZero.position - tOne.position).magnitude) / 100;

            // Limits are checked against zoom after this frame's step, which stops at the limit.
            if (zoom.x - difference < 1 && difference > 0)
            {
                // With zoom.x at 1.2 and difference 0.5, difference becomes 0.2, so zoom lands
                // exactly on 1.
                difference = Mathf.Max(zoom.x - 1, 0);
            }
            if (zoom.x - difference > 3 && difference < 0)
            {
                difference = Mathf.Min(zoom.x - 3, 0);
            }

            zoom = new Vector3(zoom.x -= difference, zoom.y -= difference, 1);

            if (zoom.x >= 1)
            {
                mainImage.transform.localScale = zoom;
                twoTouch = true;
            }
            mainImage.transform.position = mainImage.transform.position + difPosCurrent ;
        }
        else if (Input.touchCount == 1 || Input.touchCount == 2)
        {
            if (twoTouch == true)
            {
                Vector3 lastPos = Input.GetTouch(0).position - Input.GetTouch(0).deltaPosition;
                mainImage.transform.position = mainImage.transform.position + new Vector3(Input.GetTouch(0).position.x - lastPos.x, Input.GetTouch(0).position.y - lastPos.y);
                // Clearing oneTouch sends later two-finger frames to this drag branch too, so
                // pinching stays off until all fingers lift.
                oneTouch = false;
            }

        }
        else if (Input.touchCount == 0)
        {
            mainImage.transform.localScale = new Vector3(1, 1);
            mainImage.transform.localPosition = new Vector3(-155.7f, 30);
            zoom = new Vector3(1,1,1);
            twoTouch = false;
            oneTouch = true;
        }

    }


}
