using UnityEngine;

public class MoviePlayer : MonoBehaviour
{
	// Use this for initialization
	private void Start()
	{
	}
}
