using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Walks pointsList as a closed loop, wrapping from the last point back to the first.
/// </summary>
public class ZombieMove : MonoBehaviour
{
    public List<Vector3> pointsList;
    public float speed = 0.5f;
    private int position;
    private float move;
    private float nextHop;
    private Vector3 tempPos;

    // Use this for initialization
    void Start()
    {
		if (pointsList == null)
			pointsList = new List<Vector3> { transform.position };
    }
    // Update is called once per frame
    void Update()
    {
        // An index past the end resets to 0 and skips this frame's movement.
        if (position >= pointsList.Count)
        {
            position = 0;
            return;
        }
        move += speed * Time.deltaTime;
        tempPos = transform.position;
        nextHop = Vector3.Distance(pointsList[position], tempPos);
        // The strict > means landing exactly on a point keeps it as the current target. A loop of
        // points that all stand in one place is left after one round of empty hops.
        int iEmptyHops = 0;
        while (move > nextHop && iEmptyHops < pointsList.Count)
        {
            move = move - nextHop;
            tempPos = pointsList[position];
            // Wraps so the path loops from the last point back to the first.
            position = (position + 1) % pointsList.Count;
            nextHop = Vector3.Distance(pointsList[position], tempPos);
            iEmptyHops = nextHop > 0 ? 0 : iEmptyHops + 1;
        }


        transform.position = Vector3.MoveTowards(tempPos, pointsList[position], move);

        Vector3 dir = pointsList[position] - transform.position;
        dir.Normalize();
        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;


        // The -90 offset makes the sprite's up axis face travel. On a point, dir is zero and Atan2
        // gives 0, so rotation becomes -90.
        transform.rotation = Quaternion.Euler(0, 0, angle-90);
        move = 0;

    }
}
