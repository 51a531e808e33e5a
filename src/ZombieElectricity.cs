/*
 * Each frame, if any ElectricPanel's IsWithin test accepts this object's box bounds, activates
 * every panel sharing that panel's iPanelGrouping.
 */
using UnityEngine;

public class ZombieElectricity : MonoBehaviour {
    private ElectricPanel[] panels;
    private BoxCollider2D myBox;
    private Bounds myBounds;

    // Use this for initialization
    void Start () {
        // Panels are gathered once at start, so ones created later are never checked.
        panels = FindObjectsOfType(typeof(ElectricPanel)) as ElectricPanel[];
        myBox = GetComponent<BoxCollider2D>();
        myBounds = myBox.bounds;
	}
	
	// Update is called once per frame
	void Update () {
        myBounds = myBox.bounds;
        for (int i = 0; i < panels.Length; i++)
        {
            if (panels[i].IsWithin(myBounds))
            {
                for (int j = 0; j < panels.Length; j++)
                    if (panels[i].iPanelGrouping == panels[j].iPanelGrouping)
                        panels[j].Activate();
            }
        }
	}
}
