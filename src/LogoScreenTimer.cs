using UnityEngine;
using UnityEngine.SceneManagement;

public class LogoScreenTimer : MonoBehaviour {

	private float fTimer;
	public float DefaultDelay = 3f;

	// Use this for initialization
	void Start () {
		fTimer = Time.time;
	}

	void NextScene() {
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
	}

	// Update is called once per frame
	void Update () {
		// The next scene in build order loads after DefaultDelay seconds, or on a click.
		if( ( Time.time - fTimer )  > DefaultDelay ) {
			NextScene ();
		}

		if( Input.GetMouseButtonDown(0) ) {
			NextScene();
		}
	}
}
