/*
 * Each frame, casts one upward ray from the next of LazerOffsets along transform.right. When the
 * first thing hit on layers 0 or 10 is the iterateLine object, it launches the next pooled "Spit"
 * at it, at most once per secondsBetweenSpits. Spits are created once in Start and reused
 * round-robin.
 */
using UnityEngine;

public class ZombieLazer : MonoBehaviour {
    public float secondsBetweenSpits = 10;
    public int spitsToSpawn = 1;
    public float spitSpeed = 1;
    private GameObject[] spits;
	
	private float selfclock = 0;
	private int spitNext = 0;
	private iterateLine oIggy;
	
	public float[] LazerOffsets;
	private int iLazerIndex = 0;
		
	LayerMask zombieMask;
	
	RaycastHit2D hit;
	// Use this for initialization
	void Start () {
		zombieMask = (1 << 0) | (1 << 10);
		oIggy = (FindObjectsOfType(typeof(iterateLine)) as iterateLine[])[0];
        spits = new GameObject[spitsToSpawn];
        for (int i = 0; i < spitsToSpawn; i++)
        {
            spits[i] = Instantiate(Resources.Load("Spit")) as GameObject;
        }
    }
	
	private bool iSeeYou(Vector3 Start, Vector3 direction)
	{
		// Blind while the NegateChargers bit of the player's iShieldActiveMask is set.
		if ((oIggy.iShieldActiveMask & (int) powerupType.NegateChargers)!=0) return false;
		hit = Physics2D.Raycast(Start,  direction, Mathf.Infinity, zombieMask);
        if (hit.rigidbody != null && hit.rigidbody.ToString().Contains("IterateLine")) 
		{
			// Seeing the target during cooldown still returns true but fires nothing. The clock
			// restarts only when a spit launches.
			if (selfclock <= 0)
            {
                selfclock = secondsBetweenSpits;
                // Launches from this object's pose toward where the target is at that moment. With
                // one spit, each launch reuses the same object.
                spits[spitNext].GetComponent<SpitMove>().setSpeed(spitSpeed, transform);
                spitNext = (spitNext + 1) % spitsToSpawn;
            }
            
			Debug.DrawRay(Start, direction * 10, Color.red);
			return true;
		}
		else
		{
			if (hit.rigidbody != null)
				Debug.Log(hit.rigidbody.ToString());
			Debug.DrawRay(Start, direction * 10, Color.green);
		}
		return false;
	}
	
	// Update is called once per frame
	void Update () {
		if (selfclock>0)
		{
			selfclock -= Time.deltaTime;
			if (selfclock<0) selfclock = 0f;
		}
		
		 iLazerIndex = (iLazerIndex+1)%LazerOffsets.Length;
		if (iSeeYou(transform.position+transform.right*LazerOffsets[iLazerIndex],transform.up)) return;
    }
}
