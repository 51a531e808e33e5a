using UnityEngine;
using UnityEngine.SceneManagement;


public class SelectLevel : MonoBehaviour {


	private Ray ray;

	private RaycastHit2D hit;

	private float isDone;

	public Texture2D loadingScreen;
	private Rect loadingRect;

	// Use this for initialization
	void Start () {
		isDone = 0.1f;
		loadingRect = new Rect(0, 0, Screen.width, Screen.height);
	}

	void OnGUI(){
		if (isDone < Time.timeSinceLevelLoad)
			return;

		GUI.DrawTexture (loadingRect, loadingScreen);
	}
	
	// Update is called once per frame
	void Update () {
		// Taps are ignored while the loading overlay is up.
		if (isDone > Time.timeSinceLevelLoad)
			return;

		if(Input.GetMouseButtonDown(0)){
			
			// create a ray at touch location and identify what the ray hits
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			hit = Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity);

			// identify if something is hit
			if(hit){

				Debug.Log(hit.collider.gameObject.name);


				// A hit keeps the overlay up for 30 s, which also blocks further taps.
				isDone = Time.timeSinceLevelLoad + 30f;
			}
		}
	}
}
