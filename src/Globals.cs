using UnityEngine;

/// <summary>
/// Race state shared by the scripts; it is static, so it outlives a level.
/// </summary>
public class Globals
{
	public static bool playerFinished;
	public static int playerFinishPosition;
	public static bool introCameraView = true;
	public static bool raceIsOn;
	public static bool slomo;
	public static bool soundEnabled = true;

	public static void pause()
	{
		Time.timeScale = 0;
	}
}
