/*
 * Owns a pool of spitsToSpawn grenades loaded from the "Grenade" resource. Fire launches them in
 * round-robin order, at most once per secondsBetweenSpits.
 */
using UnityEngine;

public class ZombieGrenade : MonoBehaviour 
{
	public float secondsBetweenSpits = 10;
	public int spitsToSpawn = 1;
    public float spitSpeed = 1;
	public float grenadeDuration = 4;
    private GameObject[] spits;
	
	private float selfclock = 0;
	private int spitNext = 0;

	private SmokeGrenade oGrenade;
	
	RaycastHit2D hit;
	// Use this for initialization
	void Start () {
        spits = new GameObject[spitsToSpawn];
        for (int i = 0; i < spitsToSpawn; i++)
        {
            spits[i] = Instantiate(Resources.Load("Grenade")) as GameObject;
        }
    }
	
	public void Fire(Vector3 vPos)
	{
		
		Debug.Log("grenade away");
		// Self clock less than zero, fire
		if (selfclock > 0) return;
		
		selfclock = secondsBetweenSpits;
		oGrenade = spits[spitNext].GetComponent<SmokeGrenade>();
		oGrenade.setSpeed(spitSpeed, transform.position, vPos, grenadeDuration);
        // Round-robin: with 2 grenades, fires use 0, 1, 0 and so on. A grenade still in flight can
        // therefore be launched again.
        spitNext = (spitNext + 1) % spitsToSpawn;
    }
	// Update is called once per frame
	void Update () 
	{
		if (selfclock>0)
		{
			selfclock -= Time.deltaTime;
			if (selfclock<0) selfclock = 0f;
		}
		
		
    }
}
