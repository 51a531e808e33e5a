/*
 * Sets up a level's tutorial and optional intro video. Awake runs first and configures the object
 * tutorial refers to. Start then replaces that reference with an instantiated copy and plays the
 * video when it is non-empty. Update hides the boss's UI while the tutorial is active.
 */
using UnityEngine;
using System.Collections;


public class LevelManager : MonoBehaviour {

	public string video;
	public string endSceneVideo;
	public GameObject tutorial;
	public GameObject oBoss;
	public RuntimeAnimatorController tutorialAnimation;

	// Use this for initialization
	void Start () {
		if (tutorialAnimation != null) {
			// Initialise tutorial if necessary
			tutorial = Instantiate(tutorial);
		}
		// An empty video name skips playback.
		if (!video.Equals(string.Empty)) {
			StartCoroutine(PlayStreamingVideo(video));
        }
	}

	void Awake() {
		if (tutorialAnimation != null) {
			// Initialise tutorial if necessary
			tutorial.GetComponentInChildren<Animator>().runtimeAnimatorController = tutorialAnimation;
			tutorial.GetComponentInChildren<TutFinishButton>().oBoss = oBoss;
		}
	}

    IEnumerator PlayStreamingVideo(string url) {
        Debug.Log("Starting Movie: " + url);

		// The coroutine waits for two frame ends after this call before logging.
		Handheld.PlayFullScreenMovie(url, Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFill);
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
        Debug.Log("Video playback completed.");
    }
	
	// Update is called once per frame
	void Update () {
		// The same tutorialAnimation guard as Start, so tutorial is only read when it was set up.
		if (tutorialAnimation != null && tutorial.activeInHierarchy) {
			oBoss.GetComponent<iterateLine>().HideAllUI();
        }
    }
}
