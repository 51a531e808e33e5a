/*
 * Enables the panel's collider and zap effects on Activate, and Update turns them off once
 * fResidualCharge seconds pass without another Activate restarting the countdown.
 */
using UnityEngine;

public class ElectricPanel : MonoBehaviour {
	public int iPanelGrouping;
	[HideInInspector]
	public BoxCollider2D hitBox;
	bool bIsActive;
	public float fResidualCharge = 0.35f;
	float fActiveTimer;
	Bounds myBounds;
	Animator anim;
    public AudioSource audioSource;
    public AudioClip zapSound;

	// Use this for initialization
	void Start () {
		hitBox = GetComponent<BoxCollider2D>();
		// Bounds are cached while enabled because a disabled collider reports empty bounds;
		// IsWithin uses this box.
		hitBox.enabled = true;
		myBounds = hitBox.bounds;
		hitBox.enabled = bIsActive;
		anim = GetComponent<Animator>();
	}

	public bool IsWithin(Bounds pTarget) {
		return myBounds.Intersects(pTarget);
	}

	void SetState(bool bActive) {
		hitBox.enabled = bActive;
		if (bIsActive==bActive) return;
        audioSource.mute = !bActive;
        // With ints, Random.Range excludes 3, so iRandom is 1 or 2.
        anim.SetInteger("iRandom", bActive ? Random.Range(1,3) : 0);
        if (bActive) audioSource.PlayOneShot(zapSound);
		bIsActive = bActive;
	}

	public void Activate() {
		fActiveTimer = fResidualCharge;
		SetState(true);
	}

	// Update is called once per frame
	void Update () {
		if (fActiveTimer<=0 && bIsActive) SetState(false);
		if (fActiveTimer>0) fActiveTimer -= Time.deltaTime;
	}
}
