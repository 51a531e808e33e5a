/*
 * Keeps a 16:9 view on narrower screens by enlarging the orthographic size whenever the screen
 * size changes, then asks the boss object, if there is one, to rescale its UI.
 */
using UnityEngine;

public class CameraController: MonoBehaviour {
	private Camera oCamera;
	private float currentRatio;
	private int screenWidth;
	private int screenHeight;
	private iterateLine oBoss;
	
	private float startSize = 5.4f;
	
	private static float targetRatio = 16.0f/9.0f;

	void Start() {
		// Optional here, unlike the buttons; without an iterateLine only the camera is rescaled.
		if (FindObjectsOfType<iterateLine>().Length > 0) {
			oBoss = FindObjectsOfType<iterateLine>()[0];
		}
		oCamera = FindObjectOfType<Camera>();
	}

	void OnGUI() {
		if (oCamera == null) { return; }

		if (screenWidth == Screen.width && screenHeight == Screen.height) {
			return;
		} else {
			screenWidth = Screen.width;
			screenHeight = Screen.height;
			
			// rescale
			currentRatio = (float)screenWidth / (float)screenHeight;
			// On a 4:3 screen (1.333) the size becomes 5.4 / 1.333 × 1.778 = 7.2, so the full 16:9
			// width stays visible; wider screens keep 5.4.
			if (currentRatio < targetRatio) {		// screen size too small
				oCamera.orthographicSize = startSize / currentRatio * targetRatio;
			} else {
				oCamera.orthographicSize = startSize;
			}
			
			if (oBoss != null) {
				oBoss.RescaleAllUI();
			}
			
		}
		
	}
	
}
