/*
 * Logs each 2D trigger and collision enter and exit on this object, but prints a stay event only
 * once until another event resets lastannounce.
 */
using UnityEngine;

public class EchoTrigger : MonoBehaviour {
	/// <summary>
	/// Last stay kind logged (1 trigger, 2 collision, 0 none); shared by all contacts.
	/// </summary>
	int lastannounce;

	void OnTriggerEnter2D(Collider2D other) {
		Debug.Log(name+".TriggerEnter:"+other.name);
		lastannounce=0;
	}

	void OnTriggerExit2D(Collider2D other) {
		Debug.Log(name+".TriggerExit:"+other.name);
		lastannounce=0;
	}

	void OnTriggerStay2D(Collider2D other) {
		if (lastannounce!=1) Debug.Log(name+".TriggerStay:"+other.name);
		lastannounce=1;
	}

	void OnCollisionEnter2D(Collision2D other) {
		Debug.Log(name+".CollisionEnter:"+other.collider.name);
		lastannounce=0;
	}

	void OnCollisionExit2D(Collision2D other) {
		Debug.Log(name+".CollisionExit:"+other.collider.name);
		lastannounce=0;
	}

	void OnCollisionStay2D(Collision2D other) {
		if (lastannounce!=2) Debug.Log(name+".CollisionStay:"+other.collider.name);
		lastannounce=2;
	}


}
