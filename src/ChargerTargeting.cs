/*
 * Makes a zombie charge along its up direction once it sees the player. Each frame one ray is cast
 * from a sideways offset taken in turn from LazerOffsets. A hit on a rigidbody named like
 * IterateLine raises the speed on ZombieMove and switches to the charging state. Without a
 * sighting, the chargeCoolDown timer counts down, and at zero the speed and walking state return.
 */
using UnityEngine;

public class ChargerTargeting : MonoBehaviour {
	private float selfclock = 0;
	private ZombieMove zombieMove;
	private float defaultSpeed;
	public float chargeSpeed = 5;
	public float chargeCoolDown = 1;
	public float walkCollisionBoxY = 1;
	public float walkCollisionBoxYOffset = -0.5f;
	public float chargingCollisionBoxYOffset;
	public float chargingCollisionBoxY = 2;
	private int iChargerState = 0;
	private BoxCollider2D hitBox;

	
	LayerMask zombieMask;
	Animator animator;												// animation controller
	iterateLine oIggy;												// boss controller

	public float[] LazerOffsets;
	private int iLazerIndex = 0;

	public AudioSource audioSource;
	public AudioClip chargingSound;

	void Start () 
	{
		// Layers 0 and 10 only, so the ray can be blocked by anything on those layers before
		// reaching the player.
		zombieMask = (1 << 0) | (1 << 10);
		zombieMove = gameObject.GetComponent<ZombieMove>();
		defaultSpeed = zombieMove.speed;
		oIggy = FindObjectsOfType<iterateLine>()[0];
		animator = GetComponent<Animator>();
		hitBox = GetComponent<BoxCollider2D>();
		// The state starts at 0, so this call is not skipped and applies the walking hit box at
		// once.
		changeState(1);
	}

	void changeState(int iNewState) {
		// Repeated requests for the current state do nothing, so the charge sound plays once per
		// charge and not every frame a sighting repeats.
		if (iChargerState == iNewState) { return; } 
		iChargerState = iNewState;
		animator.SetInteger("chargerState", iNewState);
		switch (iNewState) {
			case 1:		// walking
				hitBox.offset = new Vector2(hitBox.offset.x, walkCollisionBoxYOffset);
				hitBox.size = new Vector2(hitBox.size.x, walkCollisionBoxY);
			break;

			case 2:		// charging
				audioSource.PlayOneShot(chargingSound);
				hitBox.offset = new Vector2(hitBox.offset.x, chargingCollisionBoxYOffset);
				hitBox.size = new Vector2(hitBox.size.x, chargingCollisionBoxY);
			break;
		}
	}

	RaycastHit2D hit;
	bool iSeeYou(Vector3 Start, Vector3 direction) {
		// While the player's shield mask has the NegateChargers bit, chargers see nothing and fall
		// back to walking after the cooldown.
		if ((oIggy.iShieldActiveMask & (int) powerupType.NegateChargers) > 0) {
			return false;
		}

		hit = Physics2D.Raycast(Start, direction, float.PositiveInfinity, zombieMask);

		// A Rigidbody2D's ToString includes its GameObject name, so this matches the player by
		// name.
		if ( hit.rigidbody != null && hit.rigidbody.ToString().Contains("IterateLine") )
		{ 
			zombieMove.speed = chargeSpeed;
			selfclock = chargeCoolDown;
			changeState(2);
			Debug.DrawRay(Start, direction * 10, Color.red );

			return true;
		} else if (hit.rigidbody != null) {
			Debug.Log (hit.rigidbody.ToString());
		}

		Debug.DrawRay(Start, direction * 10, Color.green );
		
		return false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// cast at different locations
		iLazerIndex = (iLazerIndex + 1) % LazerOffsets.Length;



		// A sighting returns early, so the cooldown does not tick while the player stays in view.
		// LazerOffsets must be non-empty because the index update divides by its length; with
		// three offsets, each one is tried every third frame.
		if (iSeeYou((transform.position + transform.right * LazerOffsets[iLazerIndex]), transform.up)){
			return;
		}


		if(selfclock > 0) 
		{
			selfclock -= Time.deltaTime;
			if(selfclock < 0) 
			{
				selfclock = 0;
			}
		}

		// Reached every frame without a sighting, so the speed is reapplied repeatedly;
		// changeState ignores the repeats.
		if (selfclock <= 0) {
			zombieMove.speed = defaultSpeed;
			changeState (1);
		}


	}
}
