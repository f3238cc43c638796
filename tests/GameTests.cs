/*
 * Plays the game through Program's console commands and asserts on scene objects found by name,
 * the Globals flags, Time.timeScale and the captured console output. xUnit builds a new GameTests
 * for each test, so the constructor resets the game's statics and calls Program.Start before every
 * test. Parallel runs are off for the assembly because the tests share static fields and the
 * process-wide console. Renaming a scene object or changing a displayed string breaks the tests
 * that look it up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh through the example's start and plays it as the player would.
public class GameTests
{
	/// <summary>
	/// Receives everything written to the console from the constructor on, so tests can search the
	/// log.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	public GameTests()
	{
		// Statics keep whatever the last test left, so they go back to their starting values here;
		// MainMenuInputHandler's private static state field is reached through reflection.
		Globals.introCameraView = Globals.soundEnabled = true;
		Globals.raceIsOn = Globals.playerFinished = Globals.slomo = MainMenuInputHandler.fullGameBought = false;
		Globals.playerFinishPosition = MenuBtnActions.selectedRace = 0;
		BulletTime.m_bulletTimeLeftInSeconds = 0;
		typeof(MainMenuInputHandler).GetField("state", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		// Redirected before Program.Start so the start's own output, such as the receipts request
		// the store test checks, lands in the log.
		Console.SetOut(log);
		Program.Start();
	}

	static void Run(params string[] lines) { foreach (string line in lines) Program.Command(line); }
	static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
	static Car Player => Get<Car>("Car_player");
	/// <summary>
	/// The handler is on InputHandler when that object exists and otherwise on Main Camera; ??
	/// works because Find gives a real null for a missing name.
	/// </summary>
	static MainMenuInputHandler Handler => (GameObject.Find("InputHandler") ?? GameObject.Find("Main Camera")).GetComponent<MainMenuInputHandler>();
	/// <summary>
	/// Calls the store's success callback directly with the given product identifier.
	/// </summary>
	static void Buy(string id) => Handler.OuyaPurchaseOnSuccess(new OuyaSDK.Product { identifier = id });
	/// <summary>
	/// The race-start test shows raceIsOn turns true between 2.9 and 3.9 seconds after the third O,
	/// so 3.5 seconds lands inside the running race.
	/// </summary>
	static void RaceOn() => Run("O", "O", "O", "wait 3.5");
	/// <summary>
	/// The menu text colour when not highlighted.
	/// </summary>
	static Color Base => new Color(0.96f, 0.72f, 0);

	[Fact]
	public void MainMenu_O_starts_the_menu_and_the_pad_chooses_and_loads_a_race()
	{
		Run("O", "LEFT");
		Assert.Equal("default", Get<Animation>("Main Camera").playing);
		// These numbers follow how the menu moves its selection: LEFT gives 2 here, and two RIGHT
		// presses then lead O to load Race2.
		Assert.Equal(2, MenuBtnActions.selectedRace);
		Run("RIGHT", "RIGHT", "O");
		Assert.Equal("Race2", Application.loadedLevelName);
	}

	[Fact]
	public void RaceStart_O_ends_the_intro_and_starts_the_engines_after_a_countdown()
	{
		Run("O", "O", "wait 4");
		Assert.False(Globals.raceIsOn);
		// Car4 is told to accelerate during the intro, so a speed of 0 at 2.9 seconds shows the
		// countdown holds the cars until raceIsOn.
		Get<Car>("Car4").iAccelerate = true;
		Run("O", "wait 2.9");
		Assert.False(Globals.introCameraView);
		Assert.False(Globals.raceIsOn);
		Assert.Equal(0, Get<Car>("Car4").spdDisp);
		Run("wait 1");
		Assert.True(Globals.raceIsOn);
		Assert.True(Get<Car>("Car4").spdDisp > 0);
	}

	[Fact]
	public void Driving_RT_speeds_up_LT_reverses_and_U_puts_the_car_back()
	{
		RaceOn();
		Run("RT", "wait 2");
		float fast = Player.spdDisp;
		Assert.True(fast > 50 && Player.transform.position.z > 10);
		Run("RT up", "wait 1");
		Assert.True(Player.spdDisp < fast && Player.spdDisp > 0);
		Run("LT", "wait 5");
		// Five seconds of LT must bring the speed to exactly -30, so reversing is capped there.
		Assert.Equal(-30, Player.spdDisp);
		Run("LT up", "U");
		Assert.Equal(Vector3.zero, Player.transform.position);
		Assert.Equal(0, Player.spdDisp);
	}

	[Fact]
	public void Race_LB_switches_the_back_mirror_and_RB_the_help_menu()
	{
		RaceOn();
		Run("LB");
		Assert.True(Get<Camera>("backMirror").enabled);
		// The second LB turns the mirror off again before RB opens the help; the help strings are
		// matched exactly, spelling included.
		Run("LB", "RB");
		Assert.False(Get<Camera>("backMirror").enabled);
		Assert.Equal("showHelpMenu", Get<Animation>("helpMenu").playing);
		Assert.Equal("- hide controlls", Get<TextMesh>("helpTextShadow").text);
		Run("RB");
		Assert.Equal("hideHelpmenu", Get<Animation>("helpMenu").playing);
		Assert.Equal("- show controlls", Get<TextMesh>("helpText").text);
	}

	[Fact]
	public void SlowMotion_A_switches_it_while_time_is_left_and_it_runs_out()
	{
		RaceOn();
		Run("A");
		Assert.False(Globals.slomo);
		BulletTime.m_bulletTimeLeftInSeconds = 2;
		// With no time left A did nothing; with 2 seconds it runs, and the later range of 1.6 to
		// 1.8 allows 0.2 to 0.4 seconds used during that one-second wait.
		Run("A", "wait 1");
		Assert.Equal(0.3f, Time.timeScale);
		Run("A");
		Assert.False(Globals.slomo);
		Assert.Equal(1, Time.timeScale);
		Assert.InRange(BulletTime.m_bulletTimeLeftInSeconds, 1.6f, 1.8f);
		// Pausing during slow motion must set the time scale to 0; after resuming, eight seconds
		// of slow motion use up the rest and the time scale returns to 1.
		Run("A", "O");
		Assert.Equal(0, Time.timeScale);
		Run("O", "A", "wait 8");
		Assert.False(Globals.slomo);
		Assert.Equal(0, BulletTime.m_bulletTimeLeftInSeconds);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PauseMenu_resumes_switches_sound_restarts_and_leaves()
	{
		RaceOn();
		Run("O");
		Assert.Equal(0, Time.timeScale);
		Run("O");
		Assert.Equal(1, Time.timeScale);
		// O pauses again and A switches sound off, so the sound button plays no click; switching
		// it back on plays the click clip.
		Run("O", "A");
		Assert.False(Globals.soundEnabled);
		Assert.Equal("Sound: Off", GameObject.Find("btn_4_sound").transform.FindChild("txt").GetComponent<TextMesh>().text);
		Assert.Null(Get<AudioSource>("btn_4_sound").playing);
		Run("A");
		Assert.Equal("click", Get<AudioSource>("btn_4_sound").playing.name);
		Run("U");
		Assert.True(Globals.introCameraView && !Globals.raceIsOn && Time.timeScale == 1);
		// O ends the restarted intro and O then pauses, so Y leaves from the pause menu, and the
		// main menu must not inherit the paused time scale of 0.
		Run("O", "wait 3.5", "O", "Y");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void RaceEnd_places_the_player_and_gates_the_next_race()
	{
		MenuBtnActions.selectedRace = 1;
		Run("O", "O", "O", "wait 3.5");
		// Car1 accelerates from the start of the countdown, while the player presses RT only half
		// a second after the race begins, so the player finishes second.
		Get<Car>("Car1").iAccelerate = true;
		Run("wait 0.5", "RT", "wait 12");
		Assert.True(Globals.playerFinished && !Globals.raceIsOn);
		Assert.Equal(2, Globals.playerFinishPosition);
		// The renderer is held so its enabled flag can be checked as the purchase and the finish
		// position change below.
		MeshRenderer next = GameObject.Find("btnNextRace").GetComponentsInChildren<MeshRenderer>()[0];
		Run("O", "Y");
		Assert.False(next.enabled);
		Assert.Equal("Race2", Application.loadedLevelName);
		Assert.Contains("fog_street_racing_full_game is not paid", log.ToString());
		Buy(MainMenuInputHandler.m_fullGameIdentifier);
		// With the full game bought, fourth place still hides the next-race button and leaves the
		// buy button above y 0; first place shows it.
		Globals.playerFinishPosition = 4;
		Run("wait 0");
		Assert.False(next.enabled);
		Assert.True(GameObject.Find("btnBuyFullGame").transform.position.y > 0);
		Globals.playerFinishPosition = 1;
		Run("wait 0");
		Assert.True(next.enabled);
		Run("O");
		Assert.Equal("Race3", Application.loadedLevelName);
		// U after finishing restarts the same race and clears playerFinished; O after the Race3
		// finish loads WinScreen.
		Run("O", "wait 3.5", "RT", "wait 12", "U");
		Assert.Equal("Race3", Application.loadedLevelName);
		Assert.False(Globals.playerFinished);
		Run("O", "wait 3.5", "RT", "wait 12", "O");
		Assert.Equal("WinScreen", Application.loadedLevelName);
	}

	[Fact]
	public void WinScreen_shows_its_menu_and_Y_goes_to_the_main_menu()
	{
		// Only a request here; the wait 0 line lets the load take place before the menu is
		// checked.
		Application.LoadLevel("WinScreen");
		Run("wait 0");
		Assert.Equal(Vector3.zero, GameObject.Find("WinScreenMenu").transform.localPosition);
		Run("Y");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void Store_answers_unpaid_and_a_successful_purchase_unlocks_and_is_kept()
	{
		// The start itself asks the store for receipts; Y with nothing bought ends in a purchase
		// failure.
		Assert.Contains("receipts requested", log.ToString());
		Run("Y");
		Assert.Contains("OuyaPurchaseOnFailure", log.ToString());
		// A receipt for another product unlocks nothing; one for the full game sets fullGameBought
		// and removes the buy button.
		Handler.OuyaGetReceiptsOnSuccess(new List<OuyaSDK.Receipt> { new OuyaSDK.Receipt { identifier = "other" } });
		Assert.False(MainMenuInputHandler.fullGameBought);
		Handler.OuyaGetReceiptsOnSuccess(new List<OuyaSDK.Receipt> { new OuyaSDK.Receipt { identifier = MainMenuInputHandler.m_fullGameIdentifier } });
		Assert.True(MainMenuInputHandler.fullGameBought);
		Assert.False(GameObject.Find("btnBuyFullGame"));
		// The flag is cleared and the log emptied to show that it comes back on the next level
		// load without a new receipts request.
		MainMenuInputHandler.fullGameBought = false;
		log.GetStringBuilder().Clear();
		Run("O", "O", "A");
		Assert.True(MainMenuInputHandler.fullGameBought);
		Assert.DoesNotContain("receipts requested", log.ToString());
		Assert.Contains("fog_street_racing_90s_slow_motion is not paid", log.ToString());
		Buy(MainMenuInputHandler.m_90sSlowMotionIdentifier);
		Assert.Equal(90, PlayerPrefs.GetFloat("bulletTimeLeft", 0));
	}

	[Fact]
	public void MenuButton_highlights_clicks_once_on_a_touch_and_fades_back()
	{
		GameObject next = GameObject.Find("btn_1_next");
		Material txt = next.transform.FindChild("txt").renderer.material;
		// Engine.Call finds the button's mouse handlers by name, private ones included.
		next.SendMessage("OnMouseEnter");
		Assert.Equal(next.GetComponent<btnScript>().myCustomColor, txt.color);
		Assert.Equal("over", next.GetComponent<AudioSource>().playing.name);
		next.SendMessage("OnMouseExit");
		Assert.Equal(Base, txt.color);
		// In the stub's camera mapping at 1280 by 720, the point 940, 260 lies 3 units right of
		// and 1 unit below the camera's centre; selectedRace must stay 1 after the later touch at
		// 10, 10.
		Run("touch 940 260", "wait 0.1");
		Assert.Equal(1, MenuBtnActions.selectedRace);
		Assert.Equal(Base, txt.color);
		Run("touch 10 10");
		Assert.Equal(1, MenuBtnActions.selectedRace);
	}

	[Fact]
	public void NguiButton_disabled_turns_off_its_collider_and_dims()
	{
		UIButton button = Get<UIButton>("Language");
		button.isEnabled = false;
		// After 0.3 seconds the green channel must have reached 0.65; the 3 is the number of
		// decimal places compared.
		Run("wait 0.3");
		Assert.False(Get<Collider>("Language").enabled);
		Assert.Equal(0.65f, Get<Renderer>("Language").material.color.g, 3);
		button.isEnabled = true;
		Run("wait 0.3");
		Assert.True(Get<Collider>("Language").enabled);
		Assert.Equal(1, Get<Renderer>("Language").material.color.g, 3);
	}

	[Fact]
	public void LanguageSelection_lists_the_languages_and_sets_the_chosen_one()
	{
		Assert.Equal(new[] { "English", "German", "French" }, Get<UIPopupList>("Language").items);
		Assert.Equal("English", Get<UIPopupList>("Language").selection);
		Run("lang German");
		Assert.Equal("German", Localization.instance.currentLanguage);
	}

	[Fact]
	public void Speedometer_follows_the_player_car()
	{
		RaceOn();
		Run("RT", "wait 1");
		// The needle sits at 10 degrees minus 1.5 per unit of displayed speed, so a speed of 60
		// puts it at -80.
		Assert.Equal(10 - Player.spdDisp * 1.5f, Get<Transform>("needle").localEulerAngles.z, 3);
	}

	[Fact]
	public void Minimap_follows_the_player_and_shows_rivals_in_range()
	{
		RaceOn();
		// Turned 90 degrees about Y, the player is checked along x: the circle's texture offset
		// moves 1/2000 per unit from 0.375, and ai1's marker y is 0.053 per unit of the gap to x
		// 4, so x 24 gives -1.06.
		Player.transform.eulerAngles = new Vector3(0, 90, 0);
		Run("RT", "wait 1");
		Transform circle = GameObject.Find("circle").transform;
		Assert.Equal(0.375f + Player.transform.position.x / 2000, circle.renderer.material.mainTextureOffset.x, 4);
		Assert.Equal(-90, circle.localEulerAngles.z);
		Vector3 ai1 = GameObject.Find("ai1").transform.localPosition;
		Assert.Equal((4 - Player.transform.position.x) * 0.053f, ai1.y, 3);
		Assert.True(GameObject.Find("ai1").renderer.enabled);
		Assert.False(GameObject.Find("ai4").renderer.enabled);
	}

	[Fact]
	public void Wheels_turn_at_their_speed()
	{
		Run("O", "O", "wait 1");
		Assert.Equal(300, Get<Transform>("wheel0").localEulerAngles.x, 2);
	}

	[Fact]
	public void Screen_is_set_to_720p_full_screen_at_60_hz()
	{
		// The default differs from the 1920 by 1080 windowed values that Engine.Reset sets, so a
		// pass means the game set this resolution itself.
		Assert.Equal((1280, 720, true, 60), (Screen.width, Screen.height, Screen.fullScreen, Screen.refreshRate));
	}

	[Fact]
	public void GuiElement_is_placed_by_field_of_view_and_aspect()
	{
		// tan 15° × 10 × 1280 / 720 × 0.8 ≈ 0.268 × 10 × 1.778 × 0.8 ≈ 3.81.
		Assert.Equal(Mathf.Tan(15 * Mathf.Deg2Rad) * 10 * 1280 / 720 * 0.8f, Get<Transform>("Logo").localPosition.x, 3);
	}

	[Fact]
	public void KeptObjects_outlive_a_level_load()
	{
		Run("O", "O");
		// Engine.Load spares objects whose root is kept, so these outlive the change of level
		// while Logo is destroyed.
		Assert.True(GameObject.Find("FPS") && GameObject.Find("ControllerTest"));
		Assert.False(GameObject.Find("Logo"));
	}

	[Fact]
	public void Fps_shows_the_average_rate_or_turns_itself_off_without_a_GUIText()
	{
		// The bare object has no GUIText, so its FPS disables itself and logs an error, while the
		// scene's FPS shows 60.00.
		FPS bare = new GameObject("bare").AddComponent<FPS>();
		Run("wait 0.6");
		Assert.Equal("60.00", Get<GUIText>("FPS").text);
		Assert.False(bare.enabled);
		Assert.Contains("FramesPerSecond needs a GUIText component!", log.ToString());
	}

	[Fact]
	public void ControllerTest_names_the_button_pressed()
	{
		Run("Y", "wait 0");
		Assert.Equal("Ouya Y key pressed", Get<GUIText>("ControllerTest").text);
	}

	[Fact]
	public void ConsoleEvents_are_logged_until_the_listener_is_destroyed()
	{
		Run("menu", "menu-appearing", "pause", "resume");
		Assert.Contains("Void OuyaMenuButtonUp()\nVoid OuyaMenuAppearing()\nVoid OuyaOnPause()\nVoid OuyaOnResume()", log.ToString());
		// Destroying the listener's object marks its components destroyed, so the later menu event
		// logs nothing.
		UnityEngine.Object.Destroy(GameObject.Find("OuyaShowJavaScript"));
		log.GetStringBuilder().Clear();
		Run("menu");
		Assert.Equal("", log.ToString());
	}
}
