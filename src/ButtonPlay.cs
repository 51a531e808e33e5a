/*
 * Draws the play/restart button in the top-left corner, which bobs in size while it can start a
 * run. Each click calls the boss's resetLevel with a flag chosen by the current mode, resets
 * survivors, then flips bIsActive, so play and restart alternate. Until Enable is called, it shows
 * only a disabled texture.
 */
using UnityEngine;

// Restart from anywhere in game

public class ButtonPlay : MonoBehaviour {
	
	public Texture2D playButtonTexture;
	public Texture2D restartButtonTexture;
	public Texture2D buttonDisabledTexture;

	[HideInInspector]
	public bool bIsActive;

	private bool bIsEnabled;

	/// <summary>
	/// Rewritten every frame by Update while bouncing; buttonOriginRect keeps the fixed base.
	/// </summary>
	public Rect 				ButtonRect;
	private Rect				buttonOriginRect;
	
	// Game objects
	private iterateLine oBoss;
	private PowerUp oPowerUp;

	[HideInInspector]
	public bool bIsVisible = true;
		
	void Start() {
		bIsVisible = true;


		oPowerUp = this.gameObject.GetComponent<PowerUp>();

		// Get game object
		oBoss = FindObjectsOfType<iterateLine>()[0];
		
		SetButtonLocation();
		
		
	}
	
	public void SetButtonLocation(){
		
		int iButtonSize = (Screen.height / 7);
		
		buttonOriginRect = new Rect(
			10,
			10,
			iButtonSize,
			iButtonSize
			);

		ButtonRect = buttonOriginRect;
	
	}

	/// <summary>
	/// Relies on a PowerUp component on the same GameObject, fetched in Start.
	/// </summary>
	public void reset(){
		oPowerUp.Deactivate();
	}
	
	public void Enable(){
		bIsEnabled = true;
	}
	public void Disable(){
		bIsEnabled = false;
	}
	
	void OnGUI() {

		if (!bIsVisible) { return; }

		if (bIsEnabled) {
			// When bIsActive is true the play texture is shown and the level is reset with false;
			// otherwise the restart texture is shown and it is reset with true.
			if (GUI.Button (ButtonRect, bIsActive ? playButtonTexture : restartButtonTexture, GUIStyle.none)) {
				if (bIsActive){
					oBoss.resetLevel(false);
				} else {
					oBoss.resetLevel(true);
				}
				
				// surviors
				oBoss.resetSurvivors();
				
				bIsActive = !bIsActive; 
			}
		} else {
			GUI.DrawTexture (ButtonRect, buttonDisabledTexture);			
		}
		
	}
	
	void Update () {
		
		if (bIsActive && bIsEnabled) {
			
			// bounce effect 
			float size_factor = (Mathf.Sin (Time.time*10) + 20) / 20;
			
			float width = size_factor * buttonOriginRect.size.x;
			// Shifting by half the growth keeps the button centred: at 154 px and 1.05 the width
			// is 161.7 and the offset is 3.85.
			float offset = (buttonOriginRect.size.x * size_factor - buttonOriginRect.size.x) / 2;
			ButtonRect = new Rect(
				buttonOriginRect.position.x - offset,
				buttonOriginRect.position.y - offset,
				width,
				width
				);
		}
	}
	

	
}
