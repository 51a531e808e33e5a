/*
 * Moves a charger back and forth along pointsList at a speed set by its state. Each frame it casts
 * an upward ray from one of LazerOffsets to spot the iterateLine object. State 0 idles with no
 * movement, 1 walks at speed, and 2 charges at chargeSpeed. Every state change sets the animator's
 * chargerState and the box collider's height and offset. A sighting enters state 2 and restarts
 * the chargeCoolDown clock. When the clock runs out, Update drops to walking, and walking becomes
 * idle on reaching index 1 while moving onward.
 */
using UnityEngine;
using System.Collections.Generic;

public class ThwompMovement : MonoBehaviour {

    public List<Vector3> pointsList;
    public float speed = 0.5f;
    private int newpos;
    private float move;
    private float nextHop;
    private Vector3 tempPos;

    private bool bOnwards = true;
	private Vector3 startLoc;
    public float chargeSpeed = 5;
    public float chargeCoolDown = 1f;
	private float actualSpeed;
	private float selfclock;
    public float idleCollisionBoxY = 1;
    public float idleCollisionBoxYOffset = -0.5f;
    public float walkCollisionBoxY = 1;
    public float walkCollisionBoxYOffset = -0.5f;
    public float chargingCollisionBoxY = 2;
    public float chargingCollisionBoxYOffset = 0;
	
	private int iChargerState;
	private BoxCollider2D hitBox;
	private LayerMask zombieMask;

	private RaycastHit2D hit;
	
	private Animator animator;
	
	private iterateLine oIggy;
	
	 public float[] LazerOffsets;
	private int iLazerIndex = 0;
	
	public AudioSource audioSource;
	public AudioClip chargingSound;

	// Use this for initialization
	void Start () {

		if (pointsList == null)
			pointsList = new List<Vector3> { transform.position };
		oIggy = (FindObjectsOfType(typeof(iterateLine)) as iterateLine[])[0];
		zombieMask = (1 << 0) | (1 << 10);
		animator = GetComponent<Animator>();
        hitBox = GetComponent<BoxCollider2D>();
        // Set directly because iChargerState already starts at 0. The changeState(0) call below
        // therefore returns early and applies nothing.
        hitBox.offset = new Vector2(hitBox.offset.x, idleCollisionBoxYOffset);
        hitBox.size = new Vector2(hitBox.size.x, idleCollisionBoxY);
		changeState(0);
	}
	
	/// <summary>
	/// A call with the current state does nothing. The charging sound therefore plays once per
	/// entry into state 2, not every frame the target stays seen.
	/// </summary>
	void changeState(int iNewState)
	{
		if (iChargerState == iNewState) return;
		iChargerState = iNewState;
        animator.SetInteger("chargerState", iNewState);
		switch (iNewState)
		{
		case 0:
			hitBox.offset = new Vector2(hitBox.offset.x, idleCollisionBoxYOffset);
			hitBox.size = new Vector2(hitBox.size.x, idleCollisionBoxY);
			break;
			case 1:
			hitBox.offset = new Vector2(hitBox.offset.x, walkCollisionBoxYOffset);
			hitBox.size = new Vector2(hitBox.size.x, walkCollisionBoxY);
			break;
			case 2:
                audioSource.PlayOneShot(chargingSound);
                hitBox.offset = new Vector2(hitBox.offset.x, chargingCollisionBoxYOffset);
                hitBox.size = new Vector2(hitBox.size.x, chargingCollisionBoxY);
                break;
		}
	}

	void moveZombie()
	{
		
		move += actualSpeed * Time.deltaTime;
        tempPos = transform.position;
        nextHop = Vector3.Distance(pointsList[newpos], tempPos);
        // Each passed waypoint uses up its distance. A budget of 1.5 with 1.0 to the next point
        // leaves 0.5 along the following leg. Points that all stand in one place are left after a
        // round trip of empty hops.
        int iEmptyHops = 0;
        while (move >= nextHop && iEmptyHops < 2 * pointsList.Count)
        {
            move -= nextHop;
            tempPos = pointsList[newpos];
			nextPoint();
            nextHop = Vector3.Distance(pointsList[newpos], tempPos);
            iEmptyHops = nextHop > 0 ? 0 : iEmptyHops + 1;
        }

        // The leftover move, which is below the next hop, places it partway along the current leg.
        // move is then cleared so nothing carries into the next frame.
        transform.position = Vector3.MoveTowards(tempPos, pointsList[newpos], move);

        Vector3 dir = pointsList[newpos] - transform.position;
        dir.Normalize();
        // A zero direction, such as when standing exactly on the target point, keeps the last
        // heading. The −90 makes transform.up, the ray direction, face the direction of travel.
        if (dir != Vector3.zero)
        {
            float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Euler(0, 0, angle - 90);
        }
        move = 0;
	}
	
	/// <summary>
	/// Ping-pongs newpos: with four points it goes 1, 2, 3, then 2, 1, 0, then 1 again.
	/// </summary>
	void nextPoint(){
		if (bOnwards){ 
			newpos++; 
			
			// Chech for last position and toggle
			if (newpos >= pointsList.Count - 1){ 
				bOnwards = false;
				newpos = pointsList.Count - 1;
			}
			
			if (newpos == 1 && iChargerState == 1)
				changeState(0);
		}
		else
		{
			newpos--;
			
			// Check for first Position and toggle
			if (newpos <= 0){ 
				bOnwards = true; 
				newpos = 0;
			}
		}
	}
    // Update is called once per frame
	//
	// Detect collision
	void Update () {

		// This is checked before the clock ticks. A charge therefore ends the frame after the
		// clock reaches zero, unless the ray sees the target again.
		if (iChargerState == 2 && selfclock<=0){
			changeState(1);
		}
		
		if (selfclock>0)
		{
			selfclock -= Time.deltaTime;
			if (selfclock<0) selfclock = 0f;
		}
		switch (iChargerState)
		{
			case 0:
				actualSpeed = 0;
				break;
			case 1:
				actualSpeed = speed;
				break;
			case 2:
				actualSpeed = chargeSpeed;
				break;
		}
		 
		 moveZombie();
		iLazerIndex = (iLazerIndex+1)%LazerOffsets.Length;
		if (iSeeYou(transform.position+transform.right*LazerOffsets[iLazerIndex],transform.up)) return;
		
	}
	
	
	private bool iSeeYou(Vector3 Start, Vector3 direction)
	{
		// Blind while the NegateChargers bit of the player's iShieldActiveMask is set.
		if ((oIggy.iShieldActiveMask & (int) powerupType.NegateChargers)!=0) return false;
		hit = Physics2D.Raycast(Start,  direction, Mathf.Infinity, zombieMask);
		// The hit counts only if its rigidbody's string form contains "IterateLine".
		// Object.ToString includes the GameObject name.
		if (hit.rigidbody != null && hit.rigidbody.ToString().Contains("IterateLine")) 
		{
			selfclock = chargeCoolDown;
			changeState(2);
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
}
