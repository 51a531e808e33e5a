/*
 * Switches between the world and level cover flows by animating their radii: the visible flow
 * shrinks to zero, then the other grows to originalRadius, and worldSelected sets the direction.
 * Awake broadcasts Setup to children before Start runs. Start restores the last played world and
 * level from MetricsManager and jumps straight to the level view. LoadWorld, LoadLevel and
 * buttonPressed arrive as messages from child buttons. A loading texture covers the screen until
 * isDone seconds after the scene loads.
 */
using UnityEngine;
using System;

using UnityEngine.SceneManagement;

public class LevelSelectMenu : MonoBehaviour {
	
	public int world;
	
	public int level;
	
	public bool worldSelected;
	
	public CoverFlow worldCoverFlow;
	
	public CoverFlow levelCoverFlow;
	
	public GameObject[] levelButtons;
	
	public GameObject backButton;
	
	public Texture2D loadingScreen;
	
	private Rect loadingRect;
	
	private float isDone;
	
	public MetricsManager oPercistency; 
	
	public TextMesh totalStars;
	
	public GameObject startMenu;
	
	// Use this for initialization
	void Start () {
		worldCoverFlow.radius = worldCoverFlow.originalRadius;
		// The world flow starts visible and the level flow collapsed.
		levelCoverFlow.radius = 0;
		
		isDone = 0.5f;
		loadingRect = new Rect(0, 0, Screen.width, Screen.height);
		
		// Needs at least one MetricsManager in the scene, since index 0 is read unchecked.
		oPercistency = (MetricsManager)FindObjectsOfType (typeof(MetricsManager))[0];
		
		totalStars.text = oPercistency.GetTotalStars() + "/210";
		
		if (!oPercistency.lastLevelPlayed.Equals(string.Empty)) {
			
			Debug.Log(oPercistency.lastLevelPlayed);
			
			world = oPercistency.getWorldFromSceneName(oPercistency.lastLevelPlayed);
			
			level = oPercistency.getLevelFromSceneName(oPercistency.lastLevelPlayed);
			
			Debug.Log (world + " " + level);
			// World 1 scrolls to 0 and world 3 to 2 * dxPerCover.
			worldCoverFlow.currentX = (world - 1) * worldCoverFlow.dxPerCover;
			// The bonus level 0 takes slot 10, at index 9. Level 4 goes to index 3.
			levelCoverFlow.currentX = ((level == 0 ? 10 : level) - 1) * levelCoverFlow.dxPerCover;
			
			worldSelected = true;
			
			// Level tiles must reflect the restored world before they appear.
			BroadcastMessage ("LoadStars");
			// Setting the radii directly skips the animation, and neither equality branch in
			// Update matches these values.
			worldCoverFlow.radius = 0;
			levelCoverFlow.radius = levelCoverFlow.originalRadius;
		}
	}
	
	void Awake(){
		BroadcastMessage ("Setup");
	}
	
	// Update is called once per frame
	void Update () {
		//world must arck off screen
		if (worldSelected) {
			// Exact equality matches only the resting state. The 0.001 nudge stops this branch
			// firing again while the tween runs.
			if (worldCoverFlow.radius == worldCoverFlow.originalRadius) {
				worldCoverFlow.radius -= 0.001f;
				// When this tween reaches 0, both radii are zero, and the next branch grows the
				// level flow.
				worldCoverFlow.AnimateRadius (0);	
			} else if (levelCoverFlow.radius == 0 && worldCoverFlow.radius == 0) {
				//receed levels back to the camera
				levelCoverFlow.radius += 0.001f;
				levelCoverFlow.AnimateRadius (levelCoverFlow.originalRadius);	
			}
		} else if (!worldSelected) {
			//levels need to arck off screen
			if (levelCoverFlow.radius == levelCoverFlow.originalRadius) {
				levelCoverFlow.radius -= 0.001f;
				levelCoverFlow.AnimateRadius (0);
			} else if (levelCoverFlow.radius == 0 && worldCoverFlow.radius == 0) {
				//receed worlds back to the camera
				worldCoverFlow.radius += 0.001f;
				worldCoverFlow.AnimateRadius (worldCoverFlow.originalRadius);	
			}
		}
	}
	
	/// <summary>
	/// Drawing stops once the time since the scene loaded passes isDone.
	/// </summary>
	void OnGUI(){
		//draw loading screen
		if (isDone < Time.timeSinceLevelLoad)
			return;
		
		GUI.DrawTexture (loadingRect, loadingScreen);
		
		GUI.DrawTexture(loadingRect, loadingScreen, ScaleMode.ScaleToFit);
	}
	
	void LoadWorld(int world){
		this.world = world;
		worldSelected = true;
		BroadcastMessage("LoadStars");
		// A newly chosen world starts at its first level tile.
		levelCoverFlow.currentX = 0;
	}

	/// <summary>
	/// From levels, Back returns to worlds. From worlds, it hands control back to the start menu
	/// object.
	/// </summary>
	void buttonPressed(string name) {
		if (name.Equals ("Back")) {
			if (worldSelected)
				worldSelected = false;
			else {
				startMenu.SetActive(true);
				this.gameObject.SetActive(false);
			}
		}
	}
	
	void LoadLevel(int level){
		
		//bonuses are 0
		if (level == 0) {
			// Pushing isDone 30 s ahead keeps the loading texture up while the scene loads.
			isDone = Time.timeSinceLevelLoad + 30f;
			// World 2 with level 0 loads "World2-bonus", and level 4 loads "World2-4".
			SceneManager.LoadScene ("World" + world + "-bonus");
		} else {
			isDone = Time.timeSinceLevelLoad + 30f;
			SceneManager.LoadScene ("World" + world + "-" + level);
		}
	}
}
