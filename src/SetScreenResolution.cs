using UnityEngine;

/// <summary>
/// Set screen resolution and frame rate.
/// </summary>
public class SetScreenResolution : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		// Forces fullscreen 1280x720 at a 60 Hz refresh rate whatever the device screen is.
		Screen.SetResolution (1280, 720, true, 60);
	}
	// Update is called once per frame
	void Update () 
	{
	
	}
}
