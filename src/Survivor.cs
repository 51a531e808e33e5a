/*
 * Collect hides the sprite, disables the collider and plays effects. Grabbed reports collection
 * when the sprite is hidden, and Reset restores both.
 */
using UnityEngine;

public class Survivor : MonoBehaviour {

	public void Collect()    
	{
		GetComponent<SpriteRenderer>().enabled = false;
		GetComponent<Collider2D> ().enabled = false;
		GetComponentInChildren<ParticleSystem>().Play();
        GetComponent<AudioSource>().Play();
	}

	public bool Grabbed()
	{
		if (GetComponent<SpriteRenderer>().enabled)
			return false;
		else return true;
	}

	public void Reset()
	{
		GetComponent<SpriteRenderer>().enabled = true;	
		GetComponent<Collider2D> ().enabled = true;
	}
}
