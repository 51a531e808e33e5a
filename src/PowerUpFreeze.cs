/*
 * Speed-change power-up that runs for 3 s with animation state 1. PowerUpSpeed has no initializer,
 * so it is 0 unless set in the Inspector. Otherwise it works like the chilli: it clears other
 * power-ups, starts the button timer and calls ActivateSpeedChange.
 */
using UnityEngine;

public class PowerUpFreeze : PowerUp {
	public float PowerUpSpeed;
	public float PowerUpDuration = 3f;

	int iAnimState = 1;
	public AudioClip powerUpActivationSound;

	iterateLine oBoss;
	PowerUpButton oBtn;

	void OnGUI () {
	
	}

	void Start()
	{
		
		oBoss = ((iterateLine)GameObject.FindObjectsOfType(typeof(iterateLine))[0]);
		oBtn = this.gameObject.GetComponent<PowerUpButton>();
	}
	
	public override int GetPowerUpType () { 
		return 0;
	}

	public override void Activate () {
		oBoss.DeactivateAllPowerups ();

		oBtn.bInProgress = true;
		oBtn.fProgressTimeStart = PowerUpDuration;
		oBtn.fProgressTimeRemain = PowerUpDuration;

		oBoss.ActivateSpeedChange (PowerUpDuration, this.PowerUpSpeed, iAnimState);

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
}
