/*
 * Shows a Unity Ads advertisement each time the assigned button is clicked. The listener is added
 * in Start, so Unit3dADS must be set before then.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class Test : MonoBehaviour
{
    public Button Unit3dADS;
    // Use this for initialization
    void Start()
    {
        Unit3dADS.onClick.AddListener(delegate ()
        {
            Advertisement.Show();
            

        });
    }

    // Update is called once per frame
    void Update()
    {

    }
}
