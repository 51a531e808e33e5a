using UnityEngine;
using System.Collections.Generic;

public class DrawLine : MonoBehaviour {
	#region Variables
	public LineRenderer line;
	
	private bool isMousePressed;
	public List<Vector3> pointsList;
	Vector3 mousePos;
	Vector3 linePos;
	LayerMask lineMask;
	LayerMask startMask;
	bool 	isFirstUpdate;
	Rigidbody2D _rb2D;
	Color 	lineDef;

	// game vars
	public iterateLine oBoss;
	public Color finishedLineStart, finishedLineEnd;

	struct myLine 
	{
		public Vector3 StartPoint;
		public Vector3 EndPoint;
	}

	Ray ray;
	RaycastHit2D hit;
	bool isActive = true;
	#endregion

	void Awake () {
		Debug.Log("DrawLine Awake");
		line.SetVertexCount(0);
		lineDef = line.material.color;
		line.SetColors(lineDef, lineDef);

		line.useWorldSpace = true;

		isMousePressed = false;
		pointsList = new List<Vector3>();
		startMask = (1<<8);
		lineMask = 1<<10;
		Physics2D.IgnoreLayerCollision(8, 8);
		Physics2D.IgnoreLayerCollision(8, 11);
		Physics2D.IgnoreLayerCollision(8, 0);	// ignore line & player
		_rb2D = GetComponent<Rigidbody2D>();

		// Get game object
		oBoss = FindObjectsOfType<iterateLine>()[0];
	}

	
	
	// Update is called once per frame
	void Update () {
		
		// pause game
		if (Time.timeScale == 0){
			return;
		}
		
		// not being drawn
		if (!isActive){
			return;
		}
		
		isFirstUpdate = false;
		
		if (Input.GetMouseButtonDown (0)) {
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);

			hit = Physics2D.Raycast(ray.origin, ray.direction, float.PositiveInfinity, startMask);
			if(hit) 
			{
				Debug.Log(hit.collider.gameObject.name);
				isMousePressed = true;

				// this is a new drawing
				isFirstUpdate = true;

				// reset line if clicking on the startpoint
				if (hit.collider.gameObject.name != "DrawLine") {
					line.SetVertexCount(0);
					pointsList.RemoveRange(0, pointsList.Count);
					line.SetColors(lineDef, lineDef);
					Debug.Log("Line destroyed");

					// visible
					SetVisibility(true);

					// disable button again
					oBoss.oButtonPlay.Disable();
				}

			}
		} else if (Input.GetMouseButtonUp (0)) {
			isMousePressed = false;
		}
		
		
		if (isMousePressed)
		{
			mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			mousePos.z = 0;
			
			// if this is the first update frame, instantly jump to position
			if (isFirstUpdate) {
				this.transform.position = mousePos;	
			}
			
			// move the DrawLine
			_rb2D.MovePosition(mousePos);
			
			// get position of the last line end point
			if (pointsList.Count > 0) {
				linePos = pointsList[pointsList.Count - 1];
			} else {
				linePos = this.transform.position;
			}
			
			// cast a ray from this object to the last line
			
			hit = Physics2D.Linecast(linePos,
				this.transform.position,
				lineMask);
			
			// if the ray fails to hit anything between points
			//  the add a new vertex
			if (hit.collider == null && !pointsList.Contains(this.transform.position) ) {
				
				// store point
				pointsList.Add(this.transform.position);
				line.SetVertexCount(pointsList.Count);
				
				// draw the line on screen
				linePos = pointsList[pointsList.Count - 1];
				linePos.z = 1;
				line.SetPosition(pointsList.Count - 1, linePos);
				
				
				// invalidate 
				
				if (isLineCollide()) {
					Headbutt();
				}
			} else if (hit.collider != null) {
				// invalidate line if collision occurs
				
				// undraw
				if (pointsList.Count > 0) {
					this.transform.position = pointsList[pointsList.Count - 1];
				}
				
				// stop drawing
				Headbutt();
			}
			
			
		}
		
		
	}

	void Headbutt() {
		if (!isMousePressed) { return; }
		
		if (Vector2.SqrMagnitude((transform.position - mousePos)) > 0.25f)
		{
			Debug.Log("Dist "+Vector2.SqrMagnitude((transform.position-mousePos)));
			
			// stop drawing
			isMousePressed = false;
		}
		
	}

	// set current visibility
	public void SetVisibility (bool isVisible){
		isActive = isVisible;
		
		if(isVisible == true) {
			
			if (pointsList.Count == 0){
				return;
			}
			this.transform.position = pointsList[pointsList.Count - 1];
		} else {	
			// not visible = move far off screen
			this.transform.position = new Vector3(1000,100,1000);
				
		}
	}

	bool isLineCollide() {
		if (pointsList.Count < 2)
			return false;
		
		int iCountLines = pointsList.Count - 1;
		myLine[] Lines = new myLine[iCountLines];
		
		if (iCountLines > 1) {
			for(int i=0;i<iCountLines;i++) {
				Lines[i].StartPoint = pointsList[i];
				Lines[i].EndPoint = pointsList[i+1];
				
				
			}
		}
		
		hit = Physics2D.Linecast(pointsList[iCountLines-1],
		                         pointsList[iCountLines],
		                         lineMask);
		
		if (hit.collider != null) {
			Debug.Log("hit point:"+hit.ToString());
			return true;
		} else {
			return false;
		}
	}
	
		
	void OnTriggerStay2D(Collider2D other) {
		if (other.transform.tag == "Wall") {
			Headbutt();
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.transform.tag == "Wall") {
			Headbutt();
		}
		if (other.transform.tag == "Finish") {
			line.SetColors(finishedLineStart, finishedLineEnd);
			isMousePressed = false;
			SetVisibility(false);
			isActive = true;
			pointsList.Add(other.transform.position);
			line.SetVertexCount(pointsList.Count);
			
			// draw the line on screen
			linePos = pointsList[pointsList.Count - 1];
			linePos.z = 1;
			line.SetPosition(pointsList.Count - 1, linePos);
			
			// enable go button
			oBoss.oButtonPlay.Enable();
		}
	}
	
	void OnCollisionStay2D(Collision2D other) {
		Headbutt();
	}
	void OnCollisionEnter2D(Collision2D other) {
		Headbutt();
	}
}
