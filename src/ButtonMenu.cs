/*
 * Draws a square button in the top-right corner that loads scene index 0 when clicked.
 */
using UnityEngine;

// MainMenu from anywhere in game

public class ButtonMenu : MonoBehaviour {
	
	public Texture2D menuButtonTexture;
	
	private Rect 				ButtonRect;
	
	// Game objects
	private iterateLine oBoss;
	private PowerUp oPowerUp;
	
	void Start() {

		SetButtonLocation();
	}
	
	public void SetButtonLocation(){
		
		int iButtonSize = (Screen.height / 7);
		int iButtonMargin = 20;
		
		// The button is one seventh of the screen height, 20 px from the right edge and 10 px from
		// the top.
		ButtonRect = new Rect(
				      Screen.width - iButtonMargin - iButtonSize,
				      10,
				      iButtonSize,
				      iButtonSize
				      );
		
		
		
		
	}
	
	
	void OnGUI() {
		if (GUI.Button (ButtonRect, menuButtonTexture, GUIStyle.none)) {
			Application.LoadLevel (0);
		}
	}
	
	void Update () {

	}
	
}
