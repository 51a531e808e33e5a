using UnityEngine;

public class StartMenuButton : MonoBehaviour {
	public string buttonName;
	
	//when the player clicks the icon, send a message to parent, parent will send 
	//message to correct dude
	void OnMouseUpAsButton(){
		// Every buttonPressed on this object and its ancestors receives buttonName.
		SendMessageUpwards("buttonPressed", buttonName);
	}
}
