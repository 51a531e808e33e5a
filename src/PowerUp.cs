/*
 * Contract for power-ups that the PowerUpButton on the same object drives.
 */
using UnityEngine;

public abstract class PowerUp : MonoBehaviour 
{
	public abstract void Activate ();
	public abstract void Deactivate ();
	public abstract int GetPowerUpType();
}
