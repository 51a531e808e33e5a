/*
 * Keeps a fixed pool of Ember instances from Resources. Every dropPeriod seconds it moves the next
 * one, in round-robin order, to this object and restarts its animation.
 */
using UnityEngine;

public class FlameTrail : MonoBehaviour {

	public float dropPeriod = 2f;
	public int flamesTrailCount = 2;

	GameObject[] flames;
	GameObject flameTwo;
	int flameNext;
	float selfclock;

	// Use this for initialization
	void Start () {
		flames = new GameObject[flamesTrailCount];
		for (var i = 0; i < flamesTrailCount; i++) {
			flames[i] = (GameObject)Instantiate (Resources.Load("Ember"));
		}
	}
	
	// Update is called once per frame
	void Update () {
		selfclock += Time.deltaTime;
		if (selfclock > dropPeriod) {
			// Subtracting instead of resetting keeps the leftover time.
			selfclock -= dropPeriod;
			flames[flameNext].transform.position = this.transform.position;
			flames[flameNext].GetComponent<Animator> ().Play ("RestartState");
			// Wraps around, e.g. with 2 embers: 0, 1, 0.
			flameNext = (flameNext + 1) % flamesTrailCount;
		}
	}
}
