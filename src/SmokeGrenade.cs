/*
 * A pooled smoke grenade. setSpeed launches it toward the iterateLine object, and Update moves it
 * a fixed distance per frame. On arrival, DetonateGrenade enables its collider and restarts the
 * gas, so the target is overloaded while inside. The collider's enabled flag is the state: off
 * while flying or parked, on while detonated. It stays on until the time runs out and
 * DisableGrenade parks the grenade.
 */
using UnityEngine;

public class SmokeGrenade : MonoBehaviour {
    private float speed;
    private Vector3 target = new Vector3(999,999,0);
    public AudioSource audioSource;
    public AudioClip splatSound;
	
	public ParticleSystem gas;
	
	private iterateLine targetline;
	private Collider2D selfCollision;
	
		
	private float selfClock;

    /// <summary>
    /// Start must have run first. The gas deadline counts from launch, so flight time shortens the
    /// cloud's lifetime.
    /// </summary>
    public void setSpeed(float newSpeed, Vector3 posSource, Vector3 posTarget, float grenadeDuration)
    {
		transform.position = posSource;
		selfCollision.enabled = false;
		target = targetline.transform.position;
        speed = newSpeed;
		selfClock = Time.timeSinceLevelLoad + grenadeDuration;
    }

    // Use this for initialization
    void Start () {
		targetline = GameObject.Find("IterateLine").GetComponent<iterateLine>();
		selfCollision = GetComponent<Collider2D>();
	}

    void OnTriggerEnter2D(Collider2D other)
	{
		if (other == null)
			return;
		if (other != targetline.GetComponent<Collider2D>())
			return;
		Debug.Log(name + ".TriggerEnter:" + other.name);
		targetline.triggerOverload();
	}

    void OnTriggerStay2D(Collider2D other)
	{
		if (other == null)
			return;
		if (other != targetline.GetComponent<Collider2D>())
			return;
		Debug.Log(name + ".TriggerStay:" + other.name);
		targetline.triggerOverload();
	}
	
	void DetonateGrenade()
	{
		speed = 0;
        transform.localRotation = new Quaternion();
		selfCollision.enabled = true;
		Debug.Log("Detonating grenade");
        audioSource.PlayOneShot(splatSound);
		gas.Stop();
		gas.Play();
	}
	
	void DisableGrenade()
	{
		selfCollision.enabled = false;
		transform.position = new Vector3(999,999,0);
		target = new Vector3(-999,-999,0);
        speed = 0;
		gas.Stop();
	}
	
	void Update () {
		if (selfCollision.enabled)
		{
			if (selfClock < Time.timeSinceLevelLoad)
				DisableGrenade();
			return;
		}

        transform.position = Vector3.MoveTowards(transform.position, target, speed);
        
		if (transform.position == target && ! selfCollision.enabled)
			DetonateGrenade();
			
    }
}
