/*
 * On each left-click, raycasts from the main camera through the mouse against the UI layer. On a
 * hit, it sends ButtonPressed with the hit collider's GameObject name to this object and its
 * parents.
 */
using UnityEngine;

public class VictoryScreenButton : MonoBehaviour {
    private Ray ray;
    private RaycastHit2D hit;
    private LayerMask uiMask;
	
	// Use this for initialization
	void Start () {
        uiMask = 1 << LayerMask.NameToLayer("UI");
	}

    // Detect clicks on Collider
    void Update()
    {
        if (!Input.GetMouseButtonDown(0)) return;
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        hit = Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity, uiMask);
        if (hit)
        {
            Debug.Log(hit.collider.gameObject.name);
            SendMessageUpwards("ButtonPressed", hit.collider.gameObject.name);
        }
    }
}
