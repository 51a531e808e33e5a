/*
 * Draws one IMGUI power-up button and runs its countdown. SetButtonLocation must be called to
 * place it, and clicking while enabled and unused calls the sibling PowerUp's Activate. After that
 * the button is used up until reset, and a shrinking progress bar follows the countdown kept in
 * Update. bIsVisible, bIsEnabled, bIsUsed and bInProgress decide which textures OnGUI draws.
 */
using UnityEngine;

public class PowerUpButton : MonoBehaviour {
	[HideInInspector]
	public int PowerUpNumber;
	public Texture2D buttonTexture;
	public Texture2D buttonActiveTexture;
	public Texture2D progressBarTexture;
	public Texture2D buttonDisabledTexture;

	[HideInInspector]
	public bool bIsEnabled;
	[HideInInspector]
	public bool bIsUsed;
	[HideInInspector]
	public bool bIsVisible = true;
	public bool bInProgress;

	[HideInInspector]
	public float fProgressTimeStart = 1.0f;
	[HideInInspector]
	public float fProgressTimeRemain;
	float fProgressPercent;

	Rect ButtonRect;
	Rect ProgressRect;
	int btnSize;

	PowerUp oPowerUp;

	// Use this for initialization
	void Start () {
		bIsVisible = true;
		oPowerUp = this.gameObject.GetComponent<PowerUp>();

		// With no disabled texture, the normal texture is shown once the button is used or
		// disabled.
		if (buttonDisabledTexture == null)
			buttonDisabledTexture = buttonTexture;
	}

	public void SetButtonLocation(int iPowerUpNumber) {
		this.PowerUpNumber = iPowerUpNumber;

		// Example: at a screen height of 700, btnSize is 100, and button 2 sits at x = 20 + 120×2
		// = 260, y = 700 - 100 - 20 = 580.
		btnSize = Screen.height / 7;
		int btnOffset = 20;
		
		// Set up place to draw and create button
		ButtonRect = new Rect(10f, Screen.height - btnSize - btnOffset, btnSize, btnSize);
		ButtonRect.x = (btnOffset + ((btnSize+btnOffset) * PowerUpNumber));

		// Ok, set up progress bar
		ProgressRect = ButtonRect;
	}

	public int GetPowerUpType () { 
		return oPowerUp.GetPowerUpType();
	}

	public void reset () {
		// Clear power ups
		bIsUsed = false;
		bInProgress = false;
		bIsVisible = true;
		bIsEnabled = false;

		oPowerUp.Deactivate();
	}

	public void Enable() {
		bIsVisible = true;
		bIsEnabled = true;
	}

	public void Disable() {
		bIsEnabled = false;
	}

	void OnGUI () {
		if (!bIsVisible)
			return;

		if (!bIsUsed && bIsEnabled)
		{
			GUI.DrawTexture(ButtonRect, buttonActiveTexture);
        
			if (GUI.Button(ButtonRect, buttonTexture, GUIStyle.none))
			{
				oPowerUp.Activate();
				// Activate set fProgressTimeStart to the power-up's duration, so the bar starts
				// full at 1 and lasts that long.
				fProgressTimeRemain = fProgressTimeStart;
				fProgressPercent = fProgressTimeRemain / fProgressTimeStart;
				bIsUsed = true;
				bInProgress = true;
			}
		}
		else
		{
			if (bInProgress)
			{
				if (fProgressPercent > 0f)
				{
					// The bar's top moves down as time runs out. Example: at 0.5 with btnSize 100,
					// it covers the lower 50 pixels.
					ProgressRect.yMin = ButtonRect.yMax - (fProgressPercent * btnSize);
					
					GUI.DrawTexture(ProgressRect, progressBarTexture);
				}
				else
					bInProgress = false;
			}
			
			GUI.DrawTexture(ButtonRect, buttonDisabledTexture);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (!bIsUsed)
			return;

		if (!bInProgress)
			return;

		// When the remaining time reaches zero, the run ends; fProgressPercent keeps its last
		// positive value.
		fProgressTimeRemain -= Time.deltaTime;
		if (fProgressTimeRemain > 0.0f) 
		{
			fProgressPercent = fProgressTimeRemain / fProgressTimeStart;
		}
		else
			bInProgress = false;
	}
}
