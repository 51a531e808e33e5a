/*
 * Each frame, copies the iterateLine flag onto this object's sprite and collider, switching both
 * only when the flag changes.
 */
using UnityEngine;

public class GrabberTimer : MonoBehaviour {

	iterateLine player;
	public Sprite onSprite;
	public Sprite offSprite;

	SpriteRenderer selfSprite;
	BoxCollider2D selfCollider;

	bool isOn = true;

	// Use this for initialization
	void Start () {
		player = GameObject.Find ("IterateLine").GetComponent<iterateLine> ();
		selfSprite = this.GetComponent<SpriteRenderer> ();
		selfCollider = this.GetComponent<BoxCollider2D> ();
	}
	
	// Update is called once per frame
	void Update () {
		// isOn starts true, so a false flag switches the object off on the first frame.
		if (player.triggerGrabber () != isOn) {
			isOn = !isOn;
			if (isOn) {
				selfSprite.sprite = onSprite;
				selfCollider.enabled = true;
			} else {
				selfSprite.sprite = offSprite;
				selfCollider.enabled = false;
			}
		}
	}
}
