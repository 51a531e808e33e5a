using UnityEngine;

public class VersionLabel : MonoBehaviour {

	public TextMesh text;

	// Use this for initialization
	void Start () {
		// Overwrites any text set on the TextMesh.
		text.text = "Version 1.015";
	}
	
	// Update is called once per frame
	void Update () {
	}
	
}
