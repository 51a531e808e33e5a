/*
 * The victory screen starts hidden. Victory fills it with a face and stars for the points earned.
 * ButtonPressed takes a clicked button's name, as VictoryScreenButton sends it upward, and loads
 * the next level, replays, or returns to LevelSelector.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using System;

public class VictoryScreen : MonoBehaviour {
    public Sprite[] iggyRections;
    public SpriteRenderer iggyFace;
    public GameObject[] stars;
    public MetricsManager oPersistency;
    public GameObject[] buttons;
    public GameObject[] buttonMinusNext;
    public GameObject nextButton;
    public Sprite finishButtonSprite;
    

    // Use this for initialization
    void Start () {
        foreach (GameObject star in stars)
        {
            star.SetActive(false);
        }
        gameObject.SetActive(false);
        oPersistency = (FindObjectsOfType(typeof(MetricsManager)) as MetricsManager[])[0];
    }
    /// <summary>
    /// A locked next level renames the request to menuButton, so the checks below send it to
    /// LevelSelector. lastLevelPlayed is stored before each load that leaves the level.
    /// </summary>
    void ButtonPressed(string buttonName)
    {
        if (buttonName.Equals("nextLevelButton"))
        {
            if (oPersistency.IsNextLevelUnlocked(SceneManager.GetActiveScene().name))
            {
                oPersistency.lastLevelPlayed = SceneManager.GetActiveScene().name;
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
            }
            else
            {
                buttonName = "menuButton";
            }
        }
        if (buttonName.Equals("replayLevelButton"))
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        if (buttonName.Equals("menuButton"))
        {
            oPersistency.lastLevelPlayed = SceneManager.GetActiveScene().name;
            SceneManager.LoadScene("LevelSelector");
        }
    }
	/// <summary>
	/// points indexes iggyRections and counts the stars to show, so it must lie between 0 and the
	/// smaller of their lengths. Zero points hides buttons and shows buttonMinusNext instead.
	/// </summary>
	public void Victory(int points)
	{
        if (points == 0)
        {
            foreach (GameObject button in buttons)
            {
                button.SetActive(false);
            }
            foreach (GameObject button in buttonMinusNext)
            {
                button.SetActive(true);
            }
        }
        if (!oPersistency.IsNextLevelUnlocked(SceneManager.GetActiveScene().name))
            nextButton.GetComponent<SpriteRenderer>().sprite = finishButtonSprite;
        iggyFace.sprite = iggyRections[points];
        for (int i = 0; i < points; i++)
        {
            stars[i].SetActive(true);
        }
    }
}
