/*
 * On each left-click, raycasts from the main camera through the mouse position against the UI
 * layer. Any hit hides the tutorial object and has oBoss's iterateLine show all UI.
 */
using UnityEngine;

public class TutFinishButton : MonoBehaviour {

    public GameObject tutorial;
    public GameObject oBoss;
    private Ray ray;
    private RaycastHit2D hit;
    private LayerMask uiMask;

    // Use this for initialization
    void Start () {
        uiMask = 1 << LayerMask.NameToLayer("UI");
    }

    void Update()
    {
        if (!Input.GetMouseButtonDown(0)) return;
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        hit = Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity, uiMask);
        if (hit)
        {
            //end tutorial level
            tutorial.SetActive(false);
            oBoss.GetComponent<iterateLine>().ShowAllUI();
        }
    }
}
