/*
 * Pause overlay that hides itself at start and acts on the button names PauseMenuButton sends up
 * through ButtonPressed. It can resume through iterateLine's pause button and UI, reload the
 * scene, or go to LevelSelector after noting the level in MetricsManager. It can also toggle and
 * save the audio setting, keeping the toggle icon in step.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
	public GameObject audioToggleButton;
	public Sprite[] audioToggleIcons;
	public iterateLine oBoss;
	public MetricsManager oPersistency;
	public bool audioEnabled;
	
	// Use this for initialization
	private void Start()
	{
		this.gameObject.SetActive(false);
		if (Object.FindObjectsOfType<MetricsManager>().Length > 0)
		{
			// Uses the first MetricsManager found; if there is none, the Inspector value is kept.
			this.oPersistency = (MetricsManager)Object.FindObjectsOfType(typeof(MetricsManager))[0];
		}
		this.audioEnabled = this.oPersistency.GetIsAudioEnabled();
		// Icon 0 shows audio muted, icon 1 shows it enabled.
		this.audioToggleButton.GetComponent<SpriteRenderer>().sprite = this.audioToggleIcons[(!this.audioEnabled) ? 0 : 1];
	}
	
	private void ButtonPressed(string buttonName)
	{
		Debug.Log("button pressed");
		if (buttonName.Equals("PlayButton"))
		{
			this.oBoss.oButtonPause.bPaused = false;
			this.gameObject.SetActive(false);
			this.oBoss.ShowAllUI();
		}
		if (buttonName.Equals("ResetButton"))
		{
			this.oBoss.oButtonPause.bPaused = false;
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
		}
		if (buttonName.Equals("MenuButton"))
		{
			this.oBoss.oButtonPause.bPaused = false;
			this.oPersistency.lastLevelPlayed = SceneManager.GetActiveScene().name;
			SceneManager.LoadScene("LevelSelector");
		}
		if (buttonName.Equals("AudioToggleButton"))
		{
			// Reads the saved setting rather than the field before flipping it, then saves right
			// away.
			this.audioEnabled = !this.oPersistency.GetIsAudioEnabled();
			this.oPersistency.SetAudioEnabled(this.audioEnabled, false);
			this.audioToggleButton.GetComponent<SpriteRenderer>().sprite = this.audioToggleIcons[(!this.audioEnabled) ? 0 : 1];
		}
	}
}
