using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Console = System.Console;
using KeyEnum = OuyaSDK.KeyEnum;

// Does the engine's part: builds each level's objects, runs the frames and passes on the controller's input.
public static class Program
{
	static readonly Dictionary<string, KeyEnum> keys = new Dictionary<string, KeyEnum> {
		{ "O", KeyEnum.BUTTON_O }, { "U", KeyEnum.BUTTON_U }, { "Y", KeyEnum.BUTTON_Y }, { "A", KeyEnum.BUTTON_A },
		{ "LB", KeyEnum.BUTTON_LB }, { "RB", KeyEnum.BUTTON_RB }, { "LT", KeyEnum.BUTTON_LT }, { "RT", KeyEnum.BUTTON_RT },
		{ "LEFT", KeyEnum.BUTTON_DPAD_LEFT }, { "RIGHT", KeyEnum.BUTTON_DPAD_RIGHT } };

	public static void Main()
	{
		Start();
		Console.WriteLine(Status());
		for (string line; (line = Console.ReadLine()) != null; )
		{
			try
			{
				Command(line);
			}
			catch (System.FormatException)
			{
				Console.WriteLine("not a number in: " + line);
			}
			Console.WriteLine(Status());
		}
	}

	public static void Start()
	{
		Engine.Reset();
		Engine.buildLevel = Build;
		Engine.Load("MainMenu");
	}

	public static void Command(string line)
	{
		string[] w = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
		KeyEnum key;
		if (w.Length == 0) return;
		if (keys.TryGetValue(w[0], out key))
		{
			bool up = w.Length > 1 && w[1] == "up";
			OuyaInputManager.OuyaButtonEvent.send(OuyaSDK.OuyaPlayer.player1, key, up ? OuyaSDK.InputAction.KeyUp : OuyaSDK.InputAction.KeyDown);
			if (!up && key <= KeyEnum.BUTTON_A) Input.keysDown.Add(KeyCode.Joystick1Button0 + (int)key);
		}
		else if (w[0] == "wait" && w.Length == 2)
		{
			for (int i = (int)(float.Parse(w[1]) * 60); i > 1; i--) Engine.Frame(1 / 60f);
		}
		else if (w[0] == "touch" && w.Length == 3)
		{
			Input.touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(float.Parse(w[1]), float.Parse(w[2])) });
		}
		else if (w[0] == "menu") OuyaSDK.menuButtonUp();
		else if (w[0] == "menu-appearing") OuyaSDK.menuAppearing();
		else if (w[0] == "pause") OuyaSDK.pause();
		else if (w[0] == "resume") OuyaSDK.resume();
		else if (w[0] == "lang" && w.Length == 2 && Named("Language")) Named("Language").GetComponent<UIPopupList>().selection = w[1];
		else if (w[0] == "show" && w.Length == 2 && Named(w[1])) Show(Named(w[1]));
		else
		{
			Console.WriteLine("unknown command: " + line);
			return;
		}
		Engine.Frame(1 / 60f);
	}

	public static string Status() => $"[{Application.loadedLevelName}] timeScale={Time.timeScale} raceIsOn={Globals.raceIsOn} slomo={Globals.slomo}"
		+ $" bulletTime={BulletTime.m_bulletTimeLeftInSeconds:0.0} finished={Globals.playerFinished} position={Globals.playerFinishPosition} bought={MainMenuInputHandler.fullGameBought}";

	static GameObject Named(string name)
	{
		GameObject go = GameObject.Find(name);
		if (!go) Console.WriteLine("no object named " + name);
		return go;
	}

	static void Show(GameObject go)
	{
		foreach (Component c in go.GetComponents<Component>())
		{
			string line = "  " + c.GetType().Name + ":";
			foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
			{
				if (m.DeclaringType == typeof(Component) || m.DeclaringType == typeof(UnityEngine.Object)) continue;
				if (m is FieldInfo f) line += " " + m.Name + "=" + Format(f.GetValue(c));
				if (m is PropertyInfo p && p.GetIndexParameters().Length == 0) line += " " + m.Name + "=" + Format(p.GetValue(c));
			}
			Console.WriteLine(line);
		}
	}

	static string Format(object value) => value is IEnumerable e && !(value is string) ? "[" + string.Join(", ", e.Cast<object>()) + "]" : value + "";

	// The levels, as the engine's scenes hold them, with what the inspector sets.
	public static void Build(string level)
	{
		if (level == "MainMenu") MainMenu();
		else if (level == "WinScreen") WinScreen();
		else Race();
	}

	static void MainMenu()
	{
		GameObject cam = Obj("Main Camera", null, 0, 0, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<Animation>();
		cam.AddComponent<MainMenuInputHandler>();
		cam.AddComponent<SetScreenResolution>();
		Button("btn_1_start", "", -3, 1);
		Button("btnBuyFullGame", "buy", 3, 1);
		Button("btn_1_prev", "prev", -3, -1);
		Button("btn_1_next", "next", 3, -1);
		Button("btn_1_play", "play", 0, -1);
		Obj("debugText", null, 0, 0, 0).AddComponent<GUIText>();

		GameObject language = Obj("Language", null, 0, -3, 10);
		language.AddComponent<Localization>().languages = new[] { new TextAsset { name = "English" }, new TextAsset { name = "German" }, new TextAsset { name = "French" } };
		language.AddComponent<Collider>();
		language.AddComponent<MeshRenderer>();
		language.AddComponent<UIButton>().tweenTarget = language;
		language.AddComponent<LanguageSelection>();

		cameraGuiAllign logo = Obj("Logo", null, 0, 3, 10).AddComponent<cameraGuiAllign>();
		logo.doHorisontal = true;
		logo.horisontal = 0.8f;

		GameObject fps = Obj("FPS", null, 0, 0, 0);
		fps.AddComponent<dontDestroyMe>();
		fps.AddComponent<GUIText>();
		fps.AddComponent<FPS>();
		GameObject pad = Obj("ControllerTest", null, 0, 0, 0);
		pad.AddComponent<dontDestroyMe>();
		pad.AddComponent<GUIText>();
		pad.AddComponent<controllerInputTest>();
		GameObject ouya = Obj("OuyaShowJavaScript", null, 0, 0, 0);
		ouya.AddComponent<dontDestroyMe>();
		ouya.AddComponent<OuyaShowJavaScript>();
		Obj("GUI camera", null, 0, 0, 0).AddComponent<Camera>();
	}

	static void Race()
	{
		GameObject player = Obj("Car_player", null, 0, 0, 0);
		player.AddComponent<Car>();
		for (int i = 0; i < 4; i++)
		{
			Obj("wheel" + i, player.transform, i % 2 * 2 - 1, 0, i / 2 * 3 - 1.5f).AddComponent<wheelRotatingAnim>();
		}
		float[] rivals = { 4, 0, -4, 0, 0, -8, 0, -400 };
		for (int i = 0; i < 4; i++)
		{
			Obj("Car" + (i + 1), null, rivals[2 * i], 0, rivals[2 * i + 1]).AddComponent<Car>();
		}
		GameObject waypoints = Obj("WaypointMaster", null, 0, 0, 0);
		waypoints.AddComponent<RaceData>();
		for (int i = 1; i <= 3; i++)
		{
			Obj("waypoint" + i, waypoints.transform, 0, 0, 100 * i);
		}
		Obj("backMirror", null, 0, 2, -3).AddComponent<Camera>().enabled = false;
		Obj("debugText", null, 0, 0, 0).AddComponent<GUIText>();

		GameObject gui = Obj("GUI camera", null, 0, 0, 0);
		gui.AddComponent<Camera>();
		gui.AddComponent<PauseRestart>();
		gui.AddComponent<BulletTime>();
		GameObject map = Obj("minimap", gui.transform, 5, 3, 10);
		map.AddComponent<gpsMinimap>();
		foreach (string name in new[] { "circle", "ai1", "ai2", "ai3", "ai4" })
		{
			Obj(name, map.transform, 0, 0, 0).AddComponent<MeshRenderer>();
		}
		Obj("needle", gui.transform, -5, -3, 10).AddComponent<spdMeter>();
		GameObject help = Obj("helpMenu", gui.transform, -5, 3, 10);
		help.AddComponent<Animation>();

		MainMenuInputHandler input = Obj("InputHandler", null, 0, 0, 0).AddComponent<MainMenuInputHandler>();
		input.helpMenu = help;
		input.helpText = Text("helpText", help.transform, "- show controlls");
		input.helpTextShadow = Text("helpTextShadow", help.transform, "- show controlls");
		input.neededPosition = 3;

		Button("btn_1_resume", "resume", -3, 2);
		Button("btn_2_restart", "restart", 0, 2);
		Button("btn_3_main", "main", 3, 2);
		btnScript sound = Button("btn_4_sound", "sound", -3, 0);
		sound.switchBtn = true;
		sound.swchBtnString = "Sound: ";
		// Off the screen: only the end-of-race menu (O, once bought) reaches it.
		Button("btnNextRace", "nextRace", 0, -10);
		Button("btnRestartRace", "restart", 3, 0);
		Button("btnBuyFullGame", "buy", 0, -2);
	}

	static void WinScreen()
	{
		GameObject gui = Obj("GUI camera", null, 0, 0, 0);
		gui.AddComponent<Camera>();
		Obj("WinScreenMenu", gui.transform, 0, -20, 10);
		GameObject win = Obj("WinScreen", null, 0, 0, 0);
		win.AddComponent<winscreenStuff>();
		win.AddComponent<MainMenuInputHandler>();
		Button("btn_3_main", "main", 0, 0);
	}

	static GameObject Obj(string name, Transform parent, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject Text(string name, Transform parent, string text)
	{
		GameObject go = Obj(name, parent, 0, 0, 0);
		go.AddComponent<TextMesh>().text = text;
		go.AddComponent<MeshRenderer>();
		return go;
	}

	// A menu button with its collider, sounds, text and background, at x, y in front of the GUI camera.
	static btnScript Button(string name, string action, float x, float y)
	{
		GameObject go = Obj(name, null, x, y, 10);
		go.AddComponent<Collider>();
		go.AddComponent<AudioSource>();
		btnScript button = go.AddComponent<btnScript>();
		button.clickAction = action;
		button.overSnd = new AudioClip { name = "over" };
		button.clickSnd = new AudioClip { name = "click" };
		Text("txt", go.transform, name);
		Obj("plane1x1", go.transform, 0, 0, 0).AddComponent<MeshRenderer>();
		return button;
	}
}
