/*
 * Tints the object with a random palette colour if one is given, floats it upward at fSpeed and
 * destroys it after fPopAfter seconds.
 */
using UnityEngine;

public class IggyGhostMove : MonoBehaviour {

	public Color[] cIggyRecolour;

	public float fSpeed = 1f;
	public float fPopAfter = 10f;

	// Use this for initialization
	void Start () {
		if (cIggyRecolour.Length > 0) {
			// The int max is exclusive, so every palette index can be picked.
			this.gameObject.GetComponent<SpriteRenderer>().color = cIggyRecolour[Random.Range(0, cIggyRecolour.Length)];
		}
	}
	
	// Update is called once per frame
	void Update () {
		transform.position += Vector3.up * Time.deltaTime * fSpeed;

		fPopAfter -= Time.deltaTime;

		if(fPopAfter <= 0f ) {
			Destroy(this.gameObject);
		}
	}
}
