/*
 * Runs a turbo power-up as a GUI button with a progress bar shown across the top of the screen.
 * Each press adds fill time, and the bar drains in real time in Update while OnGUI draws it. When
 * the fill passes turboBarFillTime, the bar is pushed into an overload period: the button greys
 * out, the boss object is set knackered and a looping sound plays until the fill drops back to
 * turboBarFillTime. Requires an iterateLine in the scene and an AudioSource on this object, both
 * found in Start.
 */
using UnityEngine;

public class ButtonBoost : MonoBehaviour {

	[HideInInspector]
	public int PowerUpNumber;

	// UI Button
	[HideInInspector]
	public bool bShow;

	public Texture2D buttonTexture;
	public Texture2D progressBarTexture;
	public Texture2D progressBarFlashTexture;
	public Texture2D buttonDisabledTexture;
	public Texture2D progressBarWrapperN;
	public Texture2D progressBarWrapperS;
	public Texture2D progressBarWrapperNW;
	public Texture2D progressBarWrapperNE;
	public Texture2D progressBarWrapperSW;
	public Texture2D progressBarWrapperSE;

	private Rect ProgressWrapperRectN;
	private Rect ProgressWrapperRectE;
	private Rect ProgressWrapperRectW;
	private Rect ProgressWrapperRectS;
	private Rect ProgressWrapperRectNW;
	private Rect ProgressWrapperRectNE;
	private Rect ProgressWrapperRectSW;
	private Rect ProgressWrapperRectSE;

	[HideInInspector]
	public bool bIsEnabled;
	[HideInInspector]
	public bool bInProgress;
	[HideInInspector]
	public float fProgressTimeRemain;
	[HideInInspector]
	public float fSpeedTimeRemain;
	[HideInInspector]
	public bool bIsVisible = true;
	private bool bHasOverloaded;

	public AudioClip powerUpActivationSound;

	public float turboTime = 0.2f;
	public float turboFillAmount = 0.4f;
	public float turboBarFillTime = 3f;
	public float turboSpeed = 3f;
	public float overloadDuration = 5f;
	public float overloadWalkSpeed = 0.5f;
	private int iAnimState;
	private AudioSource audioSource;
	private float fSoundTimer;

	/// <summary>
	/// Fill as a fraction of turboBarFillTime, so 1.0 means a full bar; values of 1 or more are
	/// drawn as an overload.
	/// </summary>
	private float fProgressPercent;
	private Rect ButtonRect;
	private Rect ProgressRect;

	private iterateLine oBoss;
		
	/// <summary>
	/// FindObjectsOfType returns an array, so indexing [0] throws if no iterateLine exists yet.
	/// </summary>
	void Start () {
		bIsVisible = true;


		// Get game object
		oBoss = FindObjectsOfType<iterateLine>()[0];
		audioSource = GetComponent<AudioSource>();
		
		SetButtonLocation();
		
		// walk speed while overloaded
		oBoss.knackeredSpeed = overloadWalkSpeed;
	}

	/// <summary>
	/// Sizes scale with screen height. At 1080 px high the button is 154 px square (1080/7, integer
	/// division) with a 54 px gap, and the bar sits at x = width/3, y = 27, width/3 wide and 54
	/// high.
	/// </summary>
	public void SetButtonLocation(){
		
		// set position of the button and progress bar
		int iButtonSize = (Screen.height / 7);
		int iButtonGap = (Screen.height / 20);
		ButtonRect = new Rect(
			Screen.width - iButtonSize - iButtonGap,
			Screen.height - iButtonSize - iButtonGap,
			iButtonSize,
			iButtonSize
			);

		ProgressRect = new Rect(
			Screen.width / 3,
			iButtonGap / 2,
			Screen.width / 3,
			iButtonGap
			);

		// The border pieces are laid around the full-width bar. N and S are each half the bar
		// height, stacked top and bottom; at 1080 px that is 27 px each, at y 27 and 54.
		ProgressWrapperRectN = ProgressRect;
		ProgressWrapperRectN.height = iButtonGap / 2;
		ProgressWrapperRectN.y = ProgressRect.y;

		ProgressWrapperRectS = ProgressWrapperRectN;
		ProgressWrapperRectS.y = ProgressRect.y + (ProgressRect.height / 2);

		// W and E are half a gap wide and sit just outside the bar's left and right ends.
		ProgressWrapperRectW = ProgressRect;
		ProgressWrapperRectW.width = iButtonGap / 2;
		ProgressWrapperRectW.x = ProgressRect.x - ProgressWrapperRectW.width;

		ProgressWrapperRectE = ProgressWrapperRectW;
		ProgressWrapperRectE.x = ProgressRect.x + ProgressRect.width;

		// Corner pieces take the height of N and the width of W, so they are squares (27 by 27 at
		// 1080 px).
		ProgressWrapperRectNW = ProgressRect;
		ProgressWrapperRectNW.height = ProgressWrapperRectN.height;
		ProgressWrapperRectNW.width  = ProgressWrapperRectW.width;
		ProgressWrapperRectNW.y = ProgressRect.y;
		ProgressWrapperRectNW.x = ProgressRect.x - ProgressWrapperRectNW.width;

		ProgressWrapperRectNE = ProgressWrapperRectNW;
		ProgressWrapperRectNE.x = ProgressRect.x + ProgressRect.width;

		ProgressWrapperRectSW = ProgressWrapperRectNW;
		ProgressWrapperRectSW.y = ProgressRect.y + (ProgressRect.height / 2);

		ProgressWrapperRectSE = ProgressWrapperRectNW;
		ProgressWrapperRectSE.x = ProgressRect.x + ProgressRect.width;
		ProgressWrapperRectSE.y = ProgressRect.y + (ProgressRect.height / 2);


		// Collapsed only after the border rects were copied from it, so the border keeps the full
		// width while the bar starts empty.
		ProgressRect.width = 0;

		// begin with button disabled
		bIsEnabled = false;
	}

	public void reset(){
		// Reset
		bInProgress = false;
		bIsEnabled = false;
		bHasOverloaded = false;
		fSpeedTimeRemain = 0;
		fProgressTimeRemain = 0;
		Deactivate();
	}

	public void triggerOverload(){
		// set progress to full
		fProgressTimeRemain = overloadDuration + turboBarFillTime;
		bHasOverloaded = true;
		// only need to activate once
		oBoss.ActivateSpeedChange(0f, turboSpeed, iAnimState);
	}

	/// <summary>
	/// With the default fill of 0.4 and a bar of 3, about eight quick presses overload it, because
	/// Update drains one unit per second between presses.
	/// </summary>
	public void Activate() {
		oBoss.DeactivateAllSpeedPowerups();	// another powerup can be activated and will end the others progress

		bInProgress = true;

		// increase progress bar
		fProgressTimeRemain += turboFillAmount;

		if (fSpeedTimeRemain < 0) {
			fSpeedTimeRemain = 0;
		}
		
		fSpeedTimeRemain = turboTime;

		// check for overload
		if (fProgressTimeRemain > turboBarFillTime) {
			// The normal branch also starts a 0.5 s sound timer; the overload branch leaves the
			// sound to Update's overload check.
			triggerOverload();
		} else {
			// only need to activate once
			oBoss.ActivateSpeedBoost(fSpeedTimeRemain, turboSpeed, iAnimState);
			fSoundTimer = 0.5f;
		}

		return;
	}
	public void Deactivate() {
		if (!bInProgress) { return; }
		bInProgress = false;
	}
	
	public void Enable(){
		bIsEnabled = true;
	}
	public void Disable(){
		bIsEnabled = false;
	}

	/* 
	 *  Draw the UI
	 */
	void OnGUI() {

		if (!bIsVisible) { return; }

		// The button is clickable only below a full bar, so it cannot be pressed during an
		// overload.
		if (bIsEnabled && fProgressTimeRemain < turboBarFillTime) {
			if (GUI.Button (ButtonRect, buttonTexture, GUIStyle.none)) {
				Activate ();
				bInProgress = true;
			}
		} else {
			GUI.DrawTexture(ButtonRect, buttonDisabledTexture);
		}

		GUI.DrawTexture(ProgressWrapperRectN, progressBarWrapperN);
		GUI.DrawTexture(ProgressWrapperRectS, progressBarWrapperS);
		GUI.DrawTexture(ProgressWrapperRectNW, progressBarWrapperNW);
		GUI.DrawTexture(ProgressWrapperRectNE, progressBarWrapperNE);
		GUI.DrawTexture(ProgressWrapperRectSW, progressBarWrapperSW);
		GUI.DrawTexture(ProgressWrapperRectSE, progressBarWrapperSE);

		if (bInProgress) {
			if (fProgressTimeRemain > 0){
				fProgressPercent = fProgressTimeRemain / turboBarFillTime;
				
				if (fProgressPercent >= 1f){
					// Overload
					
					ProgressRect.width = Screen.width / 3;
					// Switches texture every half-second of remaining time: at 7.3 s the value is
					// 14 (even, flash texture), at 6.9 s it is 13 (odd, normal texture).
					int iFlashTime = (int) (fProgressTimeRemain / 0.5f);
					if (iFlashTime % 2 != 0) {
						GUI.DrawTexture (ProgressRect, progressBarTexture);
					} else {
						GUI.DrawTexture (ProgressRect, progressBarFlashTexture);
					}
				} else {
					// normal powerup
					ProgressRect.width = fProgressPercent * Screen.width / 3;
					GUI.DrawTexture (ProgressRect, progressBarTexture);
				}
			} else {
				// deactivate when empty
				bInProgress = false;
			}
		}
	}

	/// <summary>
	/// Update does the draining; OnGUI only reads the fill.
	/// </summary>
	void Update () {
		// control sound timer
		if (fSoundTimer > 0f) {
			fSoundTimer -= Time.deltaTime;

			if (fSoundTimer <= 0f ) {
				fSoundTimer = 0f;
			}
		}
		
		// Stops any sound still playing once the power-up has ended.
		if (!bInProgress) {
			if (audioSource.isPlaying){
				audioSource.Stop();
			}
			return;
		}

        fProgressTimeRemain -= Time.deltaTime;

		if (fProgressTimeRemain > 0f) {
			
			// overload state
			if (fProgressTimeRemain > turboBarFillTime) {
				oBoss.SetKnackered(true);

				// overload sound
				if (!audioSource.isPlaying) {
					audioSource.Play();
				}
			} else {

				// Ending an overload clears the whole fill instead of leaving the bar at
				// turboBarFillTime. The next frame drives it below zero, so bInProgress turns off.
				if (bHasOverloaded) {
					// Reset states
					bHasOverloaded = false;
					fProgressTimeRemain = 0f;
				}
				
				// remove effect
				oBoss.SetKnackered(false);
				
				// powerup sound
				if (!audioSource.isPlaying && fSoundTimer > 0f) {
					audioSource.Play();
				} else if (audioSource.isPlaying && fSoundTimer <= 0f) {
					audioSource.Stop();
				}

			}
		} else {
			bInProgress = false;
			fProgressTimeRemain = 0f;
		}
	}

}
