/*
 * A pooled projectile. setSpeed places it at a source's pose and aims it at the iterateLine
 * object's current position. Update steps it a fixed distance per frame. On arrival it plays a
 * splat, calls SpatAt if the target is still near, and parks it.
 */
using UnityEngine;

public class SpitMove : MonoBehaviour {
    private float speed;
    private Vector3 target = new Vector3(999, 999, 0);
    public AudioSource audioSource;
    public AudioClip splatSound;
	
	private iterateLine targetline;

    public void setSpeed(float newSpeed, Transform source)
    {
        Debug.Log(source.position.ToString());
        transform.position = source.position;
        transform.rotation = source.rotation;
        speed = newSpeed;
        target = targetline.transform.position;
    }

    // Use this for initialization
    void Start () {
		targetline = GameObject.Find("IterateLine").GetComponent<iterateLine>();
	}

    // Update is called once per frame
    void Update () {
        transform.position = Vector3.MoveTowards(transform.position, target, speed);
        if (transform.position == target)
        {
            speed = 0;
            Debug.Log("Resetting spit");
            audioSource.PlayOneShot(splatSound);
			// A squared distance below 3 means an actual distance under about 1.73 units.
			if ((targetline.transform.position-transform.position).sqrMagnitude < 3f)
				targetline.SpatAt();
            transform.position = new Vector3(999, 999, 0);
        }
    }
}
