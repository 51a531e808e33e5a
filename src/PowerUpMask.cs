/*
 * Shield power-up that clears other power-ups, starts the sibling button's timer, and asks
 * iterateLine for a 3 s shield with animation state 5. Its mask is the integer value of
 * powerupType.NegateChargers.
 */
using UnityEngine;

public class PowerUpMask : PowerUp {

	public float PowerUpDuration = 3f;

	int iAnimState = 5;
	int iShieldMask = (int) powerupType.NegateChargers;
	public AudioClip powerUpActivationSound;

	iterateLine oBoss;
	PowerUpButton oBtn;

	// Use this for initialization
	void Start () {
		
		// Uses the first iterateLine found in the scene.
		oBoss = (iterateLine) GameObject.FindObjectsOfType(typeof(iterateLine))[0];
		oBtn = this.gameObject.GetComponent<PowerUpButton>();
	}
	
	public override int GetPowerUpType () { 
		return 1;
	}

	public override void Activate () {
		oBoss.DeactivateAllPowerups ();

		oBtn.bInProgress = true;
		oBtn.fProgressTimeStart = PowerUpDuration;
		oBtn.fProgressTimeRemain = PowerUpDuration;
		
		oBoss.ActivateShield (PowerUpDuration, iShieldMask, iAnimState);
		
		oBoss.playButtonSound (powerUpActivationSound);
	}
	
	/// <summary>
	/// Only ends a use that is both used and still running.
	/// </summary>
	public override void Deactivate () {
		if (!oBtn.bIsUsed)
			return;
		if (!oBtn.bInProgress)
			return;
		
		oBtn.bInProgress = false;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
