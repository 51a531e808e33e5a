/*
 * Lays a row of transforms out on a circular arc around center, driven by one scroll value,
 * currentX, that mouse drags, release inertia, tweens and outside setters all change. While radius
 * is nonzero, Update first moves and clamps currentX from mouse input. UpdateCoverState then runs
 * every frame: it turns each cover's distance from currentX into an angle, places the cover on the
 * arc and scales it by depth. AnimateRadius and StartAnimation drive radius and currentX through
 * iTween callbacks that find UpdateRadius and UpdateAnimation by name.
 */
using UnityEngine;

public class CoverFlow : MonoBehaviour {

	public Transform[] covers;
	public float currentX;

	float magnitude;

	public Vector3 center;

	float maxLength;

	public float radius;

	public float originalRadius;

	public float imageScale;

	public float scrubSpeed = 0.01f;

	public float dxPerCover = 1.0f;

	Vector2 mouseDownOrigin;

	void Start () {
		// Upper clamp for currentX, e.g. 7 covers with dxPerCover 1 give 6, so currentX runs from
		// 0 to 6.
		maxLength = (covers.Length - 1) * dxPerCover;
		UpdateCoverState();
	}

	public void updatePosition(int pos) {
		Debug.Log("changingposition" + pos);
		// pos is 1-based: pos 1 gives 0, and pos 3 with dxPerCover 1 gives 2.
		currentX = (pos - 1) * dxPerCover;
		Debug.Log(currentX +"");
	}

	public void UpdateRadius (float radius) {
		this.radius = radius;
	}

	public void AnimateRadius(float newRadius) {
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", radius,
			"to", newRadius,
			"time", 0.5,
			"easetype", iTween.EaseType.easeInOutCubic,
			"onupdate", "UpdateRadius"));
	}

	void Update () {

		// A zero radius switches input off, but the layout at the end of Update still refreshes.
		if (radius != 0) {

			if (Input.GetMouseButtonDown (0)) {
				mouseDownOrigin = Input.mousePosition;
			} else if (Input.GetMouseButtonUp (0)) {
				mouseDownOrigin = new Vector2 (0, 0);
			}

			if (mouseDownOrigin.x != 0) {
				// Pixels moved since the last frame. Dragging left gives a positive value, which
				// raises currentX.
				magnitude = mouseDownOrigin.x - Input.mousePosition.x;
				currentX += magnitude * scrubSpeed;

				// Re-anchoring means the next frame measures only new movement.
				mouseDownOrigin.x = Input.mousePosition.x;

				if (currentX < 0)
					currentX = 0;

				if (currentX > maxLength)
					currentX = maxLength;
			} else if (magnitude < -1f) {
				// After release, the last drag delta keeps scrolling the flow.
				currentX += magnitude * scrubSpeed;

				// Decays each frame, e.g. 40, 30, 22.5 and so on, until it is within ±1 and the
				// scrolling stops.
				magnitude *= 0.75f;

				if (currentX < 0)
					currentX = 0;

				if (currentX > maxLength)
					currentX = maxLength;
			} else if (magnitude > 1f) {
				currentX += magnitude * scrubSpeed;

				magnitude *= 0.75f;

				if (currentX < 0)
					currentX = 0;

				if (currentX > maxLength)
					currentX = maxLength;
			}
		}

		UpdateCoverState ();
	}

	void OnGUI(){
	}

	void UpdateCoverState(){
		for (int i = 0; i < covers.Length; i++) {
			// Distance of cover i from the scroll position. Covers 20 or more units away are
			// scaled to zero.
			float offsetx = dxPerCover * i - currentX;

			if (offsetx < 20  && offsetx > -20){

				// The angle is offsetx / covers.Length radians. With radius 10 and 10 covers,
				// offset 0 gives x 0 and z -10, and offset 15.7 gives x 10 and z 0.
				float x = CalcPosX(offsetx);
				float y = CalcPosZ(offsetx) / 10;
				float z = CalcPosZ(offsetx);

				Vector3 newVector = new Vector3(x, y, z) + center;

				covers[i].position = newVector;

				// The local variable shadows the field used as divisor. With radius 10, the middle
				// cover gets -20/imageScale and a cover at z 0 gets -10/imageScale.
				float imageScale = (z - radius ) / this.imageScale;
				
				covers[i].transform.localScale = new Vector3(imageScale, imageScale, imageScale);
			} else {
				covers[i].transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
			}
		}
	}

	float CalcPosZ(float offsetx){
		return -(radius * Mathf.Cos(offsetx / (covers.Length))) ;
	}

	float CalcPosX(float offsetx){
		return radius * Mathf.Sin(offsetx / (covers.Length));
	}

	/// <summary>
	/// Inverse of CalcPosX. A world x within ±1 counts as already centred and gives 0.
	/// </summary>
	float CalcOffset(Vector3 position){
		float offset = 0;

		if (position.x < -1)
			offset += Mathf.Asin(position.x / radius) * (covers.Length);
		else if (position.x > 1)
			offset += Mathf.Asin(position.x / radius) * (covers.Length);

		return offset;
	}

	/// <summary>
	/// Adding the inverted offset moves currentX to dxPerCover * i, so the clicked cover's offsetx
	/// becomes zero after 0.5 s.
	/// </summary>
	void StartAnimation(Vector3 position){
		float offset = CalcOffset(position);

		iTween.ValueTo(gameObject, iTween.Hash(
			"from", currentX,
			"to", currentX + offset,
			"time", 0.5,
			"easetype", iTween.EaseType.easeOutCubic,
			"onupdate", "UpdateAnimation"));
	}

	void UpdateAnimation(float pos){
		currentX = pos;
	}
}
