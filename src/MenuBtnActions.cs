using UnityEngine;

/// <summary>
/// What a menu button does: btnScript passes its clickAction and, for a switch, its new state.
/// </summary>
public class MenuBtnActions
{
	public static string[] races = { "Race1", "Race2", "Race3" };
	public static int selectedRace;

	public static void doAction(string action, bool state)
	{
		switch (action)
		{
		case "buy":
			OuyaSDK.requestPurchase(MainMenuInputHandler.m_fullGameIdentifier);
			break;
		case "prev":
			selectedRace = (selectedRace + races.Length - 1) % races.Length;
			Debug.Log("Race: " + races[selectedRace]);
			break;
		case "next":
			selectedRace = (selectedRace + 1) % races.Length;
			Debug.Log("Race: " + races[selectedRace]);
			break;
		case "play":
			loadLevel(races[selectedRace]);
			break;
		case "resume":
			Time.timeScale = 1;
			break;
		case "restart":
			loadLevel(Application.loadedLevelName);
			break;
		case "main":
			loadLevel("MainMenu");
			break;
		case "nextRace":
			int next = System.Array.IndexOf(races, Application.loadedLevelName) + 1;
			loadLevel(next < races.Length ? races[next] : "WinScreen");
			break;
		case "sound":
			Globals.soundEnabled = state;
			break;
		}
	}

	// The race state is static and outlives a level, so every level starts it afresh.
	static void loadLevel(string level)
	{
		Globals.introCameraView = true;
		Globals.raceIsOn = false;
		Globals.playerFinished = false;
		Globals.slomo = false;
		Time.timeScale = 1;
		Application.LoadLevel(level);
	}
}
