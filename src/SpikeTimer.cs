/*
 * Alternates a spike between on (collider enabled for onPeriod) and off (collider disabled for
 * offPeriod). It sets the animator's spikeState to 3 while on, and otherwise to 0, 1 or 2 as the
 * off phase nears its end.
 */
using UnityEngine;

public class SpikeTimer : MonoBehaviour {
	public float onPeriod = 1;
	public float offPeriod = 3;
	public bool isOn = true;

	private float selfclock = 0;
	public float startTime = 0;
	private float currentPeriod;
	
	Collider2D selfCollider;
	Renderer selfRenderer;
	Animator animator;
	int spikeAnimState = 0;
	
	private float evilEyesTime = 1;

	// Use this for initialization
	void Start () {
		// startTime pre-advances the clock, shifting this spike's phase.
		selfclock += startTime;
		currentPeriod = onPeriod;
		animator = GetComponent<Animator>();
		selfCollider = gameObject.GetComponent<Collider2D>();
		selfRenderer = gameObject.GetComponent<Renderer>();
	}
	
	void SetAnimState(int iNewState)
	{
		if (spikeAnimState == iNewState) return;
		spikeAnimState = iNewState;
		animator.SetInteger("spikeState", iNewState);
	}
	
	// Update is called once per frame
	void Update () {
		selfclock += Time.deltaTime;
		if (selfclock > currentPeriod)
		{
			selfclock = selfclock - currentPeriod;
			if (isOn)
			{
				selfCollider.enabled = false;
				isOn = false;
				currentPeriod = offPeriod;
	        }
			else
			{
				selfCollider.enabled = true;
				selfRenderer.enabled = true;
				isOn = true;
				currentPeriod = onPeriod;
			}
		}
		// With evilEyesTime 1 and 3 s off: more than 2 s left gives 0, 1 to 2 s gives 1, and under
		// 1 s gives 2.
		if (isOn)
		{
			SetAnimState(3);
		}
		else if (currentPeriod - selfclock < evilEyesTime+evilEyesTime)
		{
			if (currentPeriod - selfclock < evilEyesTime)
				SetAnimState(2);
			else
				SetAnimState(1);
		}
		else
			SetAnimState(0);
	}
}
