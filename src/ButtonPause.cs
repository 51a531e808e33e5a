/*
 * Shows a pause button in the top-right corner; clicking it while unpaused opens the boss's pause
 * menu, hides the other UI and sets bPaused. Update and OnGUI both write the time scale every
 * frame: 0 while paused, otherwise the base value captured in SetButtonLocation. This class only
 * ever sets bPaused to true, so unpausing must clear the public field from outside.
 */
using UnityEngine;

// Pause from anywhere in game

public class ButtonPause : MonoBehaviour {
	
	public Texture2D pauseButtonTexture;
	public Texture2D unpauseButtonTexture;
	public Texture2D restartButtonTexture;
	
	private Rect 				menuButtonRect;
	private Rect				restartButtonRect;
	private Rect 				pauseButtonRect;
	
	// Game objects
	private iterateLine oBoss;
	private PowerUp oPowerUp;
	private float fBaseTime;
	public bool bPaused;
	
	// UI
	public Texture2D pauseScreen;
	private Rect PauseScreenRect;
	public Texture2D menuButtonTexture;
	[HideInInspector]
	public bool bIsVisible = true;
	
	void Start() {
		bIsVisible = true;


		SetButtonLocation();

		// Get game object
		oBoss = FindObjectsOfType<iterateLine>()[0];
		PauseScreenRect = new Rect (0, 
		                            0, 
		                            Screen.width, 
		                            Screen.height);

	}
	
	/// <summary>
	/// Shares its size rules with the other buttons: a square of one seventh of the screen height,
	/// 20 px from the right edge and 10 px down.
	/// </summary>
	public void SetButtonLocation(){
		
		int iButtonSize = (Screen.height / 7);
		int iButtonMargin = 20;
		
		menuButtonRect = new Rect(
			10,
			10,
			iButtonSize,
			iButtonSize
			);
		
		pauseButtonRect = new Rect(
			Screen.width - iButtonMargin - iButtonSize,
			10,
			iButtonSize,
			iButtonSize
			);

		restartButtonRect = new Rect(
			(Screen.width - iButtonMargin - iButtonSize)/2,
			10,
			iButtonSize,
			iButtonSize
			);

		// store base timescale
		fBaseTime = Time.timeScale;
		
	}
	
	
	void OnGUI() {
		
		// Runs before the visibility check, so the time scale is restored even while this button
		// is hidden.
		if (!bPaused) {
			Time.timeScale = fBaseTime; // set to base time scale
		}
		
		if (!bIsVisible) { return; }

		// While paused the unpause texture is shown, but clicks do nothing here.
		if (GUI.Button (pauseButtonRect, bPaused ? unpauseButtonTexture : pauseButtonTexture, GUIStyle.none)) {
			if (!bPaused) {
				oBoss.pauseMenu.gameObject.SetActive(true);
				oBoss.HideAllUI();
				bPaused = true;
			}
		}

	}
	
	void Update () {
		if (!bPaused) {
			Time.timeScale = fBaseTime; //set to base time scale
		} else {
			Time.timeScale = 0f;
		}
	}
	
}
