/*
 * Plays a random clip from noises at random intervals between the min and max times, drawing a new
 * interval after each sound.
 */
using UnityEngine;

public class RandomNoiseGenerator : MonoBehaviour {

	public AudioClip[] noises;
	public float fMinTimeBetweenNoises = 1f;
	public float fMaxTimeBetweenNoises = 10f;
	
	private float dropPeriod = 1f; 
	private float selfclock;
	
    private AudioClip oSound;
    private AudioSource audioSource;
	
	// Use this for initialization
	void Start ()
    {
        if (audioSource == null)
        {
            audioSource = GetComponent<AudioSource>();
        }
		dropPeriod = UnityEngine.Random.Range(fMinTimeBetweenNoises, fMaxTimeBetweenNoises);
	}
	
	// Update is called once per frame
	void Update ()
    {
		selfclock += Time.deltaTime;
		if (selfclock > dropPeriod)
        {
			// Subtracting the period rather than zeroing the clock keeps the overshoot. With 1.2 s
			// elapsed on a 1.0 s period, the next wait starts at 0.2 s.
			selfclock = selfclock - dropPeriod;
			dropPeriod = UnityEngine.Random.Range(fMinTimeBetweenNoises, fMaxTimeBetweenNoises);
			oSound = noises[UnityEngine.Random.Range(0, noises.Length)];
            audioSource.PlayOneShot(oSound);
        }
	}
}
