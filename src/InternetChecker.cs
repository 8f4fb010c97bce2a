/*
 * Each frame copies Unity's reachability state into Params.IsInternetAvailable, which the preview
 * and reload handlers read. OnExitClick quits the app.
 */
using UnityEngine;

public class InternetChecker : MonoBehaviour
{
    public void Start()
    {

    }

    private void Update()
    {
        // Any state other than NotReachable, whether by local network or by carrier data, counts
        // as available.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Params.IsInternetAvailable = false;
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            Params.IsInternetAvailable = true;
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            Params.IsInternetAvailable = true;
        }
    }

    public void OnExitClick()
    {

        Application.Quit();
    }
}
