/*
 * Entry menu. It takes the first MetricsManager found, or reloads build index 0 when there is
 * none. It then shows the stored audio setting on the toggle icon and skips to the level selector
 * when a last played level is recorded. buttonPressed handles the "Audio" and "Play" messages sent
 * up by child buttons.
 */
using UnityEngine;

using UnityEngine.SceneManagement;


public class StartMenu : MonoBehaviour {

    public MetricsManager oPersistency; 

	public Texture2D loadingScreen;
	
	public Sprite[] audioToggleIcons;
	
	public GameObject audioButton;
	
	public bool audioEnabled;
	
	public GameObject levelSelector;
	
	private float isDone;
	
	private Rect loadingRect;
	
	void Start(){
		isDone = 0.1f;
		loadingRect = new Rect(0, 0, Screen.width, Screen.height);
		
		//if it doesn't' exit unpack
		if (FindObjectsOfType (typeof(MetricsManager)).Length > 0) {
			oPersistency = (MetricsManager)FindObjectsOfType (typeof(MetricsManager))[0];
		}else{
			// Returning keeps the code below from using an unset oPersistency.
			SceneManager.LoadScene(0);
			return;
		}
		
		
		
		audioEnabled = oPersistency.GetIsAudioEnabled();
		
		// Icon 1 means audio on and icon 0 means off.
		audioButton.GetComponent<SpriteRenderer> ().sprite = audioToggleIcons [(audioEnabled ? 1 : 0)];
		
		if (!oPersistency.lastLevelPlayed.Equals(string.Empty)) {
			levelSelector.SetActive(true);
			this.gameObject.SetActive(false);
		}
	}
	
	void OnGUI(){
		//draw loading screen until it times out
		if (isDone < Time.timeSinceLevelLoad)
			return;
		
		GUI.DrawTexture (loadingRect, loadingScreen);
		
		GUI.DrawTexture(loadingRect, loadingScreen, ScaleMode.ScaleToFit);
	}
	
	void buttonPressed(string option){
		if (option.Equals ("Audio")) {
			// The toggle flips the persisted value, not the local field, so it follows what
			// MetricsManager holds.
			audioEnabled = !oPersistency.GetIsAudioEnabled();
			
			oPersistency.SetAudioEnabled(audioEnabled, false);
			
			audioButton.GetComponent<SpriteRenderer> ().sprite = audioToggleIcons [(audioEnabled ? 1 : 0)];
		} else if (option.Equals ("Play")) {
			//play
			levelSelector.SetActive (true);
			// The level selector takes over input while this menu object is inactive.
			this.gameObject.SetActive(false);
		}
	}
}
