/*
 * Shows a texture button near the top-right corner. When it is clicked, the object plays two spawn
 * animations, spawns blob just above itself and emits smoke. While busy is set, the button is not
 * drawn until that sequence ends.
 */
using UnityEngine;
using System.Collections;

public class PowerUpSpeed : MonoBehaviour {

	public GameObject blob;
	public GameObject spawnSmoke;
	public Texture btnTexture;

	private int buttonLocation;
	private bool busy = false;
	void OnGUI() {
		if (busy) {
			return;
		}
		if (GUI.Button(new Rect(buttonLocation, 10, 150, 150), btnTexture)) {
			busy = true;
			StartCoroutine(SpawnBlob());
		}
	}

	// Use this for initialization
	void Start () {
		buttonLocation = Screen.width - 160;
	}
	
	// Update is called once per frame
	void Update () {

	}

	private IEnumerator SpawnBlob() {
		GetComponent<Animation>().Play("SpawnStart");
		yield return new WaitForSeconds(GetComponent<Animation> ()["SpawnStart"].length / GetComponent<Animation> ()["SpawnStart"].speed);
		GetComponent<Animation>().Play("SpawnEnd");
		// Clip length divided by speed gives real seconds, and halving it spawns mid-clip. For
		// example, length 2 at speed 2 waits 0.5 s.
		yield return new WaitForSeconds(GetComponent<Animation> ()["SpawnEnd"].length / GetComponent<Animation> ()["SpawnEnd"].speed / 2);
		Instantiate (blob, transform.position + new Vector3 (0, 0.1f, 0), Quaternion.Euler(0,0,0));
		spawnSmoke.GetComponent<ParticleEmitter>().Emit();
		busy = false;
	}

}
