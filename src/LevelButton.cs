/*
 * Tile in the level cover flow. LoadStars, broadcast by LevelSelectMenu, shows either a lock or
 * black star sprites, whitening as many stars as are stored. Tile 0 also shows or hides a bonus
 * lock with the stars still needed. A release counts as a click only if the tile moved less than
 * 0.25 in x since the press. A centred unlocked tile then sends LoadLevel, and an off-centre tile
 * sends StartAnimation to scroll itself to the middle.
 */
using UnityEngine;
using System;

public class LevelButton : MonoBehaviour {
	public int level;
	
	public SpriteRenderer[] stars;
	
	public MetricsManager oPersistency;
	
	public LevelSelectMenu levelSelectMenu;
	
	public GameObject lockView;
	
	public GameObject lockSprite;
	
	public TextMesh StarsNeededText;

	public Vector3 positionWhenClicked;
	
	void LoadStars(){
		//update persistence and local reference to it
		if (FindObjectsOfType (typeof(MetricsManager)).Length > 0) {
				oPersistency = (MetricsManager)FindObjectsOfType (typeof(MetricsManager))[0];
		}

		int world = levelSelectMenu.world;
		
		if (oPersistency.IsLevelUnlocked (oPersistency.ExpectedSceneName (world, level))) {
			
			//hide lock
			lockSprite.SetActive (false);
			
			//show stars
			for (int i = 0; i < stars.Length; i++) {
				stars [i].gameObject.SetActive (true);
				// Blackening every star first clears white stars left from the previously viewed
				// world.
				stars [i].color = Color.black;
			}
			
			int starCount = oPersistency.GetLevelStars (world, level);
			// starCount must not exceed stars.Length.
			for (int i = 0; i < starCount; i++) {
				this.stars [i].color = Color.white;
			}
		} else {
			
			//hide stars
			foreach (SpriteRenderer star in this.stars) {
				star.gameObject.SetActive (false);
			}
			
			//show lock
			lockSprite.SetActive (true);
		}
		
		if (level == 0) {
			if (!oPersistency.IsBonusUnlocked (world)) {
				lockView.SetActive (true);
				StarsNeededText.text = "" + oPersistency.TotalStarsToUnlockBonus (world);
			} else {
				lockView.SetActive (false);
			}
		}
	}
	
	void OnMouseDown(){
		//store click position
		positionWhenClicked = this.gameObject.transform.position;
	}
	
	void OnMouseUpAsButton(){
		//did they drag or click
		if (Mathf.Sqrt ((float)(Math.Pow (positionWhenClicked.x - this.gameObject.transform.position.x, 2))) < 0.25) {
			if (transform.position.x < 1 && transform.position.x > -1) {
				// The lock's visibility, set by LoadStars, is the unlock test.
				if (!lockSprite.activeInHierarchy) {
					SendMessageUpwards ("LoadLevel", level);
				}
			} else {
				SendMessageUpwards ("StartAnimation", transform.position);
			}
		}
	}
}
