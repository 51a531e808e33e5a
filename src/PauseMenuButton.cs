/*
 * On each frame with a new left click or touch, casts a 2D ray through the pointer against the UI
 * layer only. It sends ButtonPressed with the hit object's name to this object and its parents,
 * where PauseMenu handles it.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class PauseMenuButton : MonoBehaviour {

	private Ray ray;

	private RaycastHit2D hit;

	private LayerMask uiMask;

	// Use this for initialization
	private void Start()
	{
		this.uiMask = 1 << LayerMask.NameToLayer("UI");
	}

	// Update is called once per frame
	private void Update()
	{
		if (!Input.GetMouseButtonDown(0))
		{
			return;
		}
		this.ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		this.hit = Physics2D.Raycast(this.ray.origin, this.ray.direction, float.PositiveInfinity, this.uiMask);
		if (this.hit)
		{
			SendMessageUpwards("ButtonPressed", this.hit.collider.gameObject.name);
		}
	}
}
