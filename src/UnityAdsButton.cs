/*
 * While bAdTrapSet is true, an invisible full-screen button catches the next click. It shows an ad
 * if one is ready and disarms itself either way.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsButton : MonoBehaviour {

    public bool bAdTrapSet;
    private Rect buttonRect;

    void Start()
    {
        buttonRect = new Rect(0, 0, Screen.width, Screen.height);
    }
    void OnGUI()
    {

        if (bAdTrapSet && GUI.Button(buttonRect, string.Empty, GUIStyle.none))
        {
            Debug.Log("Ad time");
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
            bAdTrapSet = false;
        }
    }
}
