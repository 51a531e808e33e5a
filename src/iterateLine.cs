/*
 * Moves a character along the path held by the DrawLine object, runs its timed speed and shield
 * power-ups, and turns its contacts into death, victory or survivor pickups. Start builds the
 * power-up and control buttons and takes the line's point list. resetLevel toggles between editing
 * and running. Each frame, Update advances a front point and a trailing rear point along the list,
 * puts the sprite midway between them and turns it to their heading. The Activate methods set
 * timers and an animation state that Update winds down, and the contact handlers read the shield
 * timer and mask to decide whether a hit kills.
 */
using UnityEngine;
using System.Collections.Generic;

public class iterateLine : MonoBehaviour
{
	public float speed = 2f;
	public float knackeredSpeed = 0.5f;
	/// <summary>
	/// Path distance the rear point is kept behind the front point; it sets the body length used
	/// for placement and rotation.
	/// </summary>
	private float iggyRadius = 0.5f; //  Arbitrarydisatnce arse can be behind face
	private List<Vector3> pointsList;
	/// <summary>
	/// Index of the path point the front point is heading toward; 0 means the character is placed
	/// on the first point on the next frame.
	/// </summary>
	private int position;

	private bool bIsKnackered;

	private float move;

	/// <summary>
	/// Index of the path point the rear point is heading toward.
	/// </summary>
	private int arseIndex;
	private Vector3 facePos;
	private Vector3 arsePos;
	/// <summary>
	/// Path distances covered since the last restart; the rear is held at or behind
	/// FaceDistTravelled minus iggyRadius.
	/// </summary>
	private float FaceDistTravelled;
	private float ArseDistTravelled;
	private float nextHop;
	private Vector3 tempPos;
	private bool isActive;
	public int powerUpFastUses = 1;
	public int powerUpSlowUses = 1;
	public int powerUpShieldUses = 1;
	public int powerUpBootUses = 0;
	public int powerUpMaskUses = 0;
	/// <summary>
	/// Seconds of shield left; while positive, hits matching iShieldActiveMask are ignored and
	/// SpatAt does not kill.
	/// </summary>
	private float shieldTimer;
	private float tempSpeed;
	/// <summary>
	/// Seconds left on a speed change; while positive, Update leaves tempSpeed alone, and once it
	/// is used up the speed falls back to speed or knackeredSpeed.
	/// </summary>
	private float tempSpeedTimer;
	private Survivor[] survivors;
	private DrawLine drawLine;
	private Animator selfAnim;
	public AudioSource audioSource;
	public AudioClip[] yelpSounds;
	public AudioClip[] VictorySound;
	
	public PauseMenu pauseMenu;
	public VictoryScreen victoryScreen;

	private Animator animator;
	private Vector3 diff;


	public bool enableFastButton = true;

	private int iIggyAnimState;

	private float fPowerUpDuration;

	private float fPowerUpSpeed;

	private PowerUpButton[] oPowerUpBtns;

	private ButtonBoost oButtonBoost;
	public ButtonPlay oButtonPlay;
	public ButtonPause oButtonPause;

	/// <summary>
	/// Bit 1 blocks objects whose names contain Spit, 2 Ember, 4 ElectricPanel and 8 Spike; it is
	/// only checked while shieldTimer is positive.
	/// </summary>
	public int iShieldActiveMask;

	public AudioClip UnfreezeSound;


	public int iLevelSelectScene;

	private float fRunTime;
	
	public MetricsManager oPersistency;

	private SpriteRenderer oStartSquare;
	/// <summary>
	/// Time of the last Die or Victory call, used to drop repeats within half a second.
	/// </summary>
	private float fLastRecordAt;
	/// <summary>
	/// Static, so this extra Victory guard is shared by every instance.
	/// </summary>
	private static float fVictoryTimer = 0;
	/// <summary>
	/// Sets a timed speed and always refreshes its timer; the animation changes only when the speed
	/// differs, so repeating the same power-up extends the timer without restarting the animation.
	/// </summary>
	public void ActivateSpeedChange(float PowerUpDuration, float PowerUpSpeed, int iNewAnimState)
	{
		if (tempSpeed != PowerUpSpeed)
		{
			tempSpeed = PowerUpSpeed;
			SetAnimState(iNewAnimState);
		}
		tempSpeedTimer = PowerUpDuration;
	}

	/// <summary>
	/// Like ActivateSpeedChange, but keeps the current animation while a shield state (2, 3 or 5)
	/// is showing.
	/// </summary>
	public void ActivateSpeedBoost(float PowerUpDuration, float PowerUpSpeed, int iNewAnimState)
	{
		if (tempSpeed != PowerUpSpeed)
		{
			tempSpeed = PowerUpSpeed;
			if ((iIggyAnimState != 2) && (iIggyAnimState!=3) && (iIggyAnimState!=5))
			{
				SetAnimState(iNewAnimState);
			}
		}
		tempSpeedTimer = PowerUpDuration;
	}

	public void DeactivateAllPowerups()
	{
		foreach (PowerUpButton oPUB in oPowerUpBtns)
		{
			oPUB.bInProgress = false;
		}
	}

	public void DeactivateAllSpeedPowerups()
	{
		foreach (PowerUpButton oPUB in oPowerUpBtns)
		{
			if (oPUB.GetPowerUpType()==0)
			{
				oPUB.bInProgress =false;
			}
		}
	}

	/// <summary>
	/// The state change comes first because entering state 0, 1 or 4 clears the shield; the mask
	/// and timer set afterward survive it. Zeroing the speed timer lets Update restore the base
	/// speed on the next frame.
	/// </summary>
	public void ActivateShield(float PowerUpDuration, int iShieldMask, int iNewAnimState)
	{
		SetAnimState(iNewAnimState);
		iShieldActiveMask = iShieldMask;
		tempSpeedTimer = 0f;
		shieldTimer = PowerUpDuration;
	}


	/// <summary>
	/// Returns false and does nothing if the state is unchanged. Leaving state 1 plays the unfreeze
	/// sound. Entering 0 ends every timed effect, and entering 1 or 4 ends only the shield.
	/// </summary>
	public bool SetAnimState(int iNewState)
	{
		if (iIggyAnimState == iNewState)
		{
			return false;
		}

		switch (iIggyAnimState)
		{
		case 1:
            playButtonSound(UnfreezeSound);
			break;
		}
		switch (iNewState)
		{
		case 0:
			tempSpeedTimer = 0f;			// Turn off speed changes
			iShieldActiveMask = 0;
			shieldTimer = 0f;
			break;
		case 1:
		case 4:
			shieldTimer = 0f;
			iShieldActiveMask = 0;
			break;
		}
		iIggyAnimState = iNewState;
		selfAnim.SetInteger("iggyState", iNewState);
	
		return true;
	}

	public void SetKnackered(bool bIsNackered)
	{
		bIsKnackered = bIsNackered;
	}
	public void triggerOverload()
	{
		oButtonBoost.Activate();
		oButtonBoost.triggerOverload();
	
	}
	void Start()
	{
		fLastRecordAt = Time.fixedTime;
		Instantiate(Resources.Load("CameraController"));
		
		victoryScreen = Instantiate(victoryScreen);
		
		pauseMenu = Instantiate(pauseMenu);
		pauseMenu.oBoss = this;
		// Buttons are laid out in blocks by type. With the default counts 1, 1, 1, 0, 0 the array
		// holds three buttons: index 0 chilli, 1 freeze and 2 shield, each positioned by its
		// index.
		oPowerUpBtns = new PowerUpButton[powerUpFastUses + powerUpSlowUses + powerUpShieldUses + powerUpBootUses + powerUpMaskUses];
		GameObject tempBtn = null;
		for (int idx = 0; idx < (powerUpFastUses + powerUpSlowUses + powerUpShieldUses + powerUpBootUses + powerUpMaskUses); idx++)
		{
			tempBtn = null;
			if (idx < powerUpFastUses)
			{
				tempBtn = (GameObject)Instantiate(Resources.Load("powerUpChilli"));
			}
			else if (idx < (powerUpFastUses + powerUpSlowUses))
			{
				tempBtn = (GameObject)Instantiate(Resources.Load("powerUpFreeze"));
			}
			else if (idx < (powerUpFastUses + powerUpSlowUses + powerUpShieldUses))
			{
				tempBtn = (GameObject)Instantiate(Resources.Load("powerUpShield"));
			}			
			else if (idx < (powerUpFastUses + powerUpSlowUses + powerUpShieldUses + powerUpBootUses))
			{
				tempBtn = (GameObject)Instantiate(Resources.Load("powerUpBoots"));
			}		
			else if (idx < (powerUpFastUses + powerUpSlowUses + powerUpShieldUses + powerUpBootUses + powerUpMaskUses))
			{
				tempBtn = (GameObject)Instantiate(Resources.Load("powerUpMask"));
			}			
			if (tempBtn != null)
			{
				oPowerUpBtns[idx] = tempBtn.GetComponent<PowerUpButton>();
				oPowerUpBtns[idx].SetButtonLocation(idx);
			}
		}
	 	// Reuses a MetricsManager already in the scene, otherwise creates one.
	 	if (FindObjectsOfType<MetricsManager>().Length>0)
		{
			oPersistency = FindObjectsOfType<MetricsManager>()[0];
		}
		else
		{
			tempBtn = (GameObject)Instantiate(Resources.Load("MetricsManager"));
			oPersistency = tempBtn.GetComponent<MetricsManager>();
		}
 
 
		
		// Power-up buttons stay disabled until resetLevel starts a run.
		foreach (PowerUpButton oPUB in oPowerUpBtns)
		{
			oPUB.Disable();
		}
		// oButtonBoost is only created when enableFastButton is set.
		if (enableFastButton)
		{
			tempBtn = (GameObject)Instantiate(Resources.Load("buttonBoost"));
			oButtonBoost = tempBtn.GetComponent<ButtonBoost>();
		}

		tempBtn = (GameObject)Instantiate(Resources.Load("buttonPlay"));
		oButtonPlay = tempBtn.GetComponent<ButtonPlay>();
		tempBtn = (GameObject)Instantiate(Resources.Load("buttonPause"));
		oButtonPause = tempBtn.GetComponent<ButtonPause>();
		
		tempSpeed = (bIsKnackered) ? knackeredSpeed : speed;

		drawLine = GameObject.Find("DrawLine").GetComponent<DrawLine>();
		// Holds the same list object as the DrawLine, so points added to the line are seen here.
		pointsList = drawLine.pointsList;
		
		facePos = this.transform.position;
		arsePos = this.transform.position;
		
		selfAnim = gameObject.GetComponent<Animator>();
		
		survivors = (Survivor[])FindObjectsOfType(typeof(Survivor));
		Debug.Log("Screeen width="+Screen.width.ToString());
		Debug.Log("Screeen height="+Screen.height.ToString());
		animator = GetComponent<Animator>();

		Physics2D.IgnoreLayerCollision(0, 8);
		Physics2D.IgnoreLayerCollision(0, 10);
		Physics2D.IgnoreLayerCollision(0, 0);

		oStartSquare = GameObject.Find("StartSquare").GetComponent<SpriteRenderer>();
	}

	public void playButtonSound(AudioClip oSound)
	{
		if (oSound == null)
		{
			return;
		}
		audioSource.PlayOneShot(oSound);		
	}

	void OnGUI()
	{
	}
	
	void Update()
	{
		// Nothing moves and no timer runs while the time scale is zero.
		if (Time.timeScale == 0f)
		{
			return;
		}
		// While not running, position is forced to 0 every frame, which below parks the character
		// on the first path point.
		if (!isActive)
		{
			position = 0;
		}
		if (tempSpeedTimer > 0f)
		{
			tempSpeedTimer -= Time.deltaTime;
		}
		else
		{
			tempSpeed = (bIsKnackered) ? knackeredSpeed : speed;
		}
		if (shieldTimer > 0f)
		{
			shieldTimer -= Time.deltaTime;
			// Expiry only sets the animator parameter; the state switch below then calls
			// SetAnimState(0), because iIggyAnimState still holds the shield state.
			if (shieldTimer <=0f)
			{
				animator.SetInteger("iggyState", 0);
				shieldTimer = 0f;
			}
		}
		// Covers an empty path and a path that shrank below the current index; the next frame
		// restarts from the first point.
		if (position >= pointsList.Count)
		{
			position = 0;
			return;
		}
		// States 1 and 4 end with the speed timer, and states 2, 3 and 5 end with the shield
		// timer.
		switch (iIggyAnimState)
		{
		case 0:
			break;
		case 1:
		case 4:
			if (tempSpeedTimer <=0f)
			{
				SetAnimState(0);
				iShieldActiveMask = 0;
			}
			break;
		case 2:
		case 3:
	    case 5:
			if (shieldTimer <=0f)
			{
				SetAnimState(0);
				iShieldActiveMask = 0;
			}
			break;
		}

		// Restart: both points sit on the first path point with zero distance, and movement starts
		// toward index 1 on the next frame.
		if (position == 0)
		{
			facePos = pointsList[position];
			transform.position = facePos;
			arseIndex = 0;
			arsePos = facePos;
			FaceDistTravelled = 0f;
			ArseDistTravelled = 0f;
			position = 1;
			return;
		}
		// Front point: whole segments are used up while the step is longer than the hop to the
		// next point, wrapping to index 0 at the end of the list. Example: a step of 0.2 with the
		// next point 0.15 away reaches that point, then moves the remaining 0.05 toward the one
		// after, and FaceDistTravelled grows by 0.2.
		move = move + tempSpeed * Time.deltaTime;
		tempPos = facePos;
		nextHop = Vector3.Distance(pointsList[position], tempPos);
		while(move>nextHop)
		{
			move -= nextHop;
			FaceDistTravelled += nextHop;
			tempPos = pointsList[position];
			position = (position + 1) % pointsList.Count;
			nextHop = Vector3.Distance(pointsList[position], tempPos);
		}
		facePos = Vector3.MoveTowards(tempPos, pointsList[position], move);
		FaceDistTravelled += move;
		
		// Rear point: it advances by whole segments while it would stay at least iggyRadius
		// behind, then moves partway so it sits exactly iggyRadius behind. Example: with radius
		// 0.5, face 2.0, rear 1.0 and hops of 0.3 then 0.4, the first hop is taken (1.8 < 2.0),
		// the second is not (2.2), and the rear moves 0.2 more to 1.5.
		tempPos = arsePos;
		nextHop = Vector3.Distance(pointsList[arseIndex], arsePos);
		while((ArseDistTravelled + iggyRadius + nextHop) < FaceDistTravelled)
		{
			ArseDistTravelled += nextHop;
			arsePos = pointsList[arseIndex];
			arseIndex = (arseIndex + 1) % pointsList.Count;
			nextHop = Vector3.Distance(pointsList[arseIndex], arsePos);
		}
		if((ArseDistTravelled+iggyRadius)<FaceDistTravelled)
		{
			arsePos = Vector3.MoveTowards(arsePos, pointsList[arseIndex], FaceDistTravelled - ArseDistTravelled - iggyRadius);
			ArseDistTravelled = FaceDistTravelled - iggyRadius;
		}
		
		transform.position = Vector3.Lerp(arsePos, facePos, 0.5f);	//	align Iggy with mid point of arse and face
		diff = (facePos - arsePos);
		diff.Normalize();
		
		// Atan2 gives the heading in degrees from the x axis, and subtracting 90 turns the
		// sprite's up axis onto it; heading right (0 degrees) gives a rotation of -90.
		float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
		transform.rotation = Quaternion.Euler(0f, 0f, rot_z - 90);
		// Any leftover step was already spent by MoveTowards, so nothing carries over to the next
		// frame.
		move = 0;
	}

	/// <summary>
	/// Each call toggles between running and editing, and forceStop always ends stopped. Paths
	/// under two points are ignored. Starting a run records fRunTime for Victory, shows the sprite
	/// and enables the power-ups; stopping shows the line and the start square and resets the
	/// buttons.
	/// </summary>
	public void resetLevel(bool forceStop = false)
	{

		Debug.Log("Level reset! forceStop="+forceStop.ToString());

		if (pointsList.Count < 2)
		{
			return;
		}
		if (audioSource.isPlaying)
		{
			audioSource.Stop();
		}
 		isActive = !isActive; 
		if (forceStop)
		{
			isActive = false;
		}
		oStartSquare.enabled = !isActive;
		Debug.Log(isActive.ToString());

		position = 0;
		fRunTime = Time.time;
		tempSpeedTimer = 0f;
		shieldTimer = 0f;
		if (enableFastButton)
		{
			oButtonBoost.reset();
		}
		if (enableFastButton)
		{
			oButtonBoost.Enable();
		}
		SetKnackered(false);

		drawLine.SetVisibility(!isActive);
		GetComponent<SpriteRenderer>().enabled = isActive;
		if (isActive)
		{
			foreach (PowerUpButton oPUB in oPowerUpBtns)
			{
				oPUB.Enable();
			}
			if (enableFastButton)
			{
				oButtonBoost.Enable();
			}
		}
		else
		{
			foreach (PowerUpButton oPUB in oPowerUpBtns)
			{
				oPUB.reset();
			}
			if (enableFastButton)
			{
				oButtonBoost.reset();
			}
		}
		animator.SetInteger("iggyState", 0);
	}
	
	public void resetSurvivors()
	{
		for (int idx = 0; idx < survivors.Length; idx++)
		{
			survivors[idx].Reset();
		}
	}

	public void HideAllUI()
 	{
		foreach (PowerUpButton oPUB in oPowerUpBtns)
		{
			oPUB.bIsVisible = false;
		}
		if (enableFastButton)
		{
			oButtonBoost.bIsVisible = false;
		}
		oButtonPlay.bIsVisible = false;
		oButtonPause.bIsVisible = false;

	}

	public void ShowAllUI()
 	{
		foreach (PowerUpButton oPUB in oPowerUpBtns)
		{
			oPUB.bIsVisible = true;
		}
		if (enableFastButton)
		{
			oButtonBoost.bIsVisible = true;
		}
		oButtonPlay.bIsVisible = true;
		oButtonPause.bIsVisible = true;

	}

	public void RescaleAllUI()
	{
		int idx = 0;
		foreach (PowerUpButton oPUB in oPowerUpBtns)
		{
			oPUB.SetButtonLocation(idx);
			idx++;
		}
		if (enableFastButton)
		{
			oButtonBoost.SetButtonLocation();
		}
		oButtonPause.SetButtonLocation();
		oButtonPlay.SetButtonLocation();
	}

	/// <summary>
	/// Calls within half a second of the previous Die or Victory are dropped and push that window
	/// forward, so hits closer together than that never get through. Start sets the first
	/// timestamp, so no call counts in the first half second.
	/// </summary>
	private void Die()
	{
		if (Time.fixedTime < fLastRecordAt+0.5f)
		{
			fLastRecordAt = Time.fixedTime;
			return;
		}
		fLastRecordAt = Time.fixedTime;

		Debug.Log("Game over");
		// The ghost and the death record happen only during a run; the reset and the yelp happen
		// either way.
		if (isActive)
		{
			GameObject tempObj = (GameObject)Instantiate(Resources.Load("IggyGhost"));
			tempObj.transform.position = transform.position;
			oPersistency.RecordDeath(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		}
		oButtonPlay.bIsActive = true;
		resetLevel(true);
		// Random.Range with ints excludes the upper bound, giving an index from 0 to
		// yelpSounds.Length - 1, so the array needs at least one clip.
		int iIndex = Random.Range(0,yelpSounds.Length);
		audioSource.PlayOneShot(yelpSounds[iIndex]);
		for (int idx = 0; idx < survivors.Length; idx++)
		{
			survivors[idx].Reset();
		}
	}
	
	/// <summary>
	/// Adds a static Time.time guard to the same half-second guard as Die. Counts the grabbed
	/// survivors, stores the level time since the last run start under the lower-cased scene name,
	/// stops the run and shows the victory screen.
	/// </summary>
	private void Victory()
	{
		if (Time.fixedTime < fLastRecordAt+0.5f)
		{
			fLastRecordAt = Time.fixedTime;
			return;
		}
		fLastRecordAt = Time.fixedTime;
		if ((fVictoryTimer + 0.5f) > Time.time)
		{
			return;
		}
		fVictoryTimer = Time.time;
		
		Debug.Log("Victory!");
		int iGrabs = 0;
		for (int idx = 0; idx < survivors.Length; idx++)
		{
			if (survivors[idx].Grabbed())
			{
				iGrabs++;
			}
		}
		Debug.Log("Time.time="+Time.time.ToString());
		Debug.Log("fRunTime = "+fRunTime.ToString());
	    string sLevelName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.ToLower();
		oPersistency.SetLevelTime(sLevelName, iGrabs, (Time.time-fRunTime), false);
		oPersistency.RecordVictory(sLevelName);
		resetLevel(true);
		// Stop music in other camera audio sources
		AudioSource[] audioSources = (AudioSource[])FindObjectsOfType(typeof(AudioSource));
		foreach (AudioSource aSource in audioSources)
		{
			if (aSource != audioSource)
			{
				aSource.mute = true;					
			}
		}
		// iGrabs runs from 0 to the survivor count, so VictorySound needs one clip for each
		// possible count.
		audioSource.PlayOneShot(VictorySound[iGrabs]);
 
		HideAllUI();
		victoryScreen.gameObject.SetActive(true);
		victoryScreen.Victory(iGrabs);
	}
	
	/// <summary>
	/// Kills unless a shield is running, whatever its mask.
	/// </summary>
	public void SpatAt()
	{
		if (shieldTimer <= 0f)
		{
			Die();
		}
	}
	
	/// <summary>
	/// True while a timed speed change is running.
	/// </summary>
	public bool triggerGrabber()
	{
		return tempSpeedTimer > 0f;
	}
	
	/// <summary>
	/// Reaching the object named EndSquare wins. Enemy-tagged triggers kill unless a running
	/// shield's mask covers their name; for example, mask 3 ignores Spit and Ember but not Spike.
	/// Survivor-tagged triggers are collected.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{	
		if (other.name == "EndSquare")
		{
			Victory();
		}
		else if (other.tag == "Enemy")
		{
			if (shieldTimer > 0f)
			{
				if (((iShieldActiveMask & 1)>0)&&(other.name.Contains("Spit")))
				{
					return;
				}
				if (((iShieldActiveMask & 2)>0)&&(other.name.Contains("Ember")))
				{
					return;
				}
				if (((iShieldActiveMask & 4)>0)&&(other.name.Contains("ElectricPanel")))
				{
					return;
				}
				if (((iShieldActiveMask & 8)>0)&&(other.name.Contains("Spike")))
				{
					return;
				}
			}
			Die();
		}
		else if (other.tag == "Survivor")
		{
			other.gameObject.GetComponent<Survivor>().Collect();
		}
	}
	
	void OnTriggerExit2D(Collider2D other)
	{
	}
	
	/// <summary>
	/// Same shield rules for solid collisions, except that contact with the DrawLine collider is
	/// ignored.
	/// </summary>
	void OnCollisionEnter2D(Collision2D other)
	{
		if (other.collider.name == "DrawLine")
		{
			return;
		
		}
		Debug.Log(name+".CollisionEnter:"+other.collider.name);
		if (shieldTimer > 0f)
		{
			if (((iShieldActiveMask & 1)>0)&&(other.collider.name.Contains("Spit")))
			{
				return;
			}
			if (((iShieldActiveMask & 2)>0)&&(other.collider.name.Contains("Ember")))
			{
				return;
			}
			if (((iShieldActiveMask & 4)>0)&&(other.collider.name.Contains("ElectricPanel")))
			{
				return;
			}
			if (((iShieldActiveMask & 8)>0)&&(other.collider.name.Contains("Spike")))
			{
				return;
			}
		}
		Die();
	}
}
