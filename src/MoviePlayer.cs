using UnityEngine;

public class MoviePlayer : MonoBehaviour
{
	public MoviePlayer()
	{
	}

	// Use this for initialization
	private void Start()
	{
	}
}
