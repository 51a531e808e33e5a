using UnityEngine;

public class SearchLight : MonoBehaviour {
	private iterateLine targetline;
	public ZombieGrenade CopZombie;
	public Vector3 vPos;
	
	// Use this for initialization
	void Start () {
		targetline = GameObject.Find("IterateLine").GetComponent<iterateLine>();
		if (CopZombie == null)
			Debug.LogError("Search Light needs a Cop Zombie assigned to it!");
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Fires on both enter and stay, so firing is requested every physics step the player is lit.
	/// ZombieGrenade's cooldown limits the rate.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		// The light ignores the player while the NegateChargers bit of iShieldActiveMask is set.
		if ((targetline.iShieldActiveMask & (int) powerupType.NegateChargers) != 0) return;
		if (other != targetline.GetComponent<Collider2D>())
			return;

		CopZombie.Fire(other.transform.position);
	}
	
	
	
    void OnTriggerStay2D(Collider2D other)
	{
		if ((targetline.iShieldActiveMask & (int) powerupType.NegateChargers) != 0) return;
		if (other != targetline.GetComponent<Collider2D>())
			return;

		CopZombie.Fire(other.transform.position);
	}

}
