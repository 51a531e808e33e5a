using UnityEngine;
using System;

public class CoverFlowItem : MonoBehaviour {

	public int world;

	public Vector3 positionWhenClicked;

	public SpriteRenderer lockIcon;

	public TextMesh totalStarsRemainigText;

	public GameObject spriteView;

	public TextMesh starsCollectedText;

	public MetricsManager metricsManager;

	/// <summary>
	/// This is called by the Setup broadcast in LevelSelectMenu.Awake and uses the first
	/// MetricsManager found; if there is none, the field keeps its assigned value.
	/// </summary>
	void Setup(){
		if (FindObjectsOfType (typeof(MetricsManager)).Length > 0) {
			metricsManager = FindObjectsOfType (typeof(MetricsManager))[0] as MetricsManager;
		}

		//hide item if we're not supposed to see it yet
		lockIcon.gameObject.SetActive (!metricsManager.IsWorldUnlocked (world));
		spriteView.SetActive (metricsManager.IsWorldUnlocked (world));

		//if it's locked, darken it and show how many stars it will take to unlock it
		if (!metricsManager.IsWorldUnlocked (world)) {
			gameObject.GetComponent<SpriteRenderer> ().color = new Color (0.3f, 0.3f, 0.3f, 1f);
			int starsTotal = metricsManager.TotalStarsToUnlockWorld (world);

			totalStarsRemainigText.text = "" + starsTotal;
		} 
		else //if it's unlocked, display how many stars they've collected
			starsCollectedText.text = metricsManager.GetWorldStars(world) + "/30";
	}

	void OnMouseDown(){
		//store click position
		positionWhenClicked = this.gameObject.transform.position;
	}

	void OnMouseUpAsButton(){

		//did they drag or click
		if (Mathf.Sqrt ((float)(Math.Pow (positionWhenClicked.x - this.gameObject.transform.position.x, 2))) < 0.25) {
			// Only the centred cover opens its world; a tap on any other cover asks the carousel
			// to scroll to it.
			if (transform.position.x < 1 && transform.position.x > -1) {
				if (metricsManager.IsWorldUnlocked (world))
					SendMessageUpwards ("LoadWorld", world);
			} else {
				SendMessageUpwards ("StartAnimation", transform.position);
			}
		}
	}
}
