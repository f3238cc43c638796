// Stand-in for the Unity engine's statics and its loop: levels, frames, input, physics and player prefs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Writable fields here; in Unity deltaTime and time are read-only and the engine sets them
		/// each frame.
		/// </summary>
		public static float deltaTime, time, timeScale = 1;
	}

	public static class Input
	{
		public static List<KeyCode> keysDown = new List<KeyCode>();
		public static List<Touch> touches = new List<Touch>();
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
	}

	public static class Physics
	{
		// Each enabled collider is taken as a unit box around its transform's position.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (Collider c in GameObject.Live().OfType<Collider>().Where(c => c.enabled))
			{
				Vector3 o = ray.origin - c.transform.position, d = ray.direction;
				float near = 0, far = nearest;
				Slab(o.x, d.x, ref near, ref far);
				Slab(o.y, d.y, ref near, ref far);
				Slab(o.z, d.z, ref near, ref far);
				if (near <= far)
				{
					nearest = near;
					hit.transform = c.transform;
				}
			}
			return hit.transform != null;
		}

		static void Slab(float origin, float direction, ref float near, ref float far)
		{
			float a = (-0.5f - origin) / direction, b = (0.5f - origin) / direction;
			near = Math.Max(near, Math.Min(a, b));
			far = Math.Min(far, Math.Max(a, b));
		}
	}

	public static class Screen
	{
		public static int width, height, refreshRate;
		public static bool fullScreen;

		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
			refreshRate = preferredRefreshRate;
		}
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue) => prefs.TryGetValue(key, out object v) ? (int)v : defaultValue;
		public static float GetFloat(string key, float defaultValue) => prefs.TryGetValue(key, out object v) ? (float)v : defaultValue;
		public static int GetInt(string key) => GetInt(key, 0);
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void SetFloat(string key, float value) => prefs[key] = value;
		/// <summary>
		/// Does nothing here, and the prefs live only in memory until Engine.Reset clears them;
		/// Unity's Save writes them to disk.
		/// </summary>
		public static void Save() { }
	}

	public static class Application
	{
		public static string loadedLevelName;
		/// <summary>
		/// Only records the name here; the load runs after the current Frame has called every
		/// Update.
		/// </summary>
		public static void LoadLevel(string name) => Engine.nextLevel = name;
	}

	public static class Debug
	{
		/// <summary>
		/// Writes to the console, where the tests capture it, instead of Unity's log.
		/// </summary>
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	public class AddComponentMenu : Attribute
	{
		/// <summary>
		/// The menu name is ignored here; in Unity it places the script in the Add Component menu.
		/// </summary>
		public AddComponentMenu(string menuName) { }
	}

	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	// The host's side of the engine: the host builds each level's objects in buildLevel and runs the frames.
	public static class Engine
	{
		public static Action<string> buildLevel;
		internal static string nextLevel;
		internal static List<Component> waking;

		// A fresh world, as when the console starts the game.
		public static void Reset()
		{
			foreach (GameObject g in GameObject.all.ToArray()) Object.Destroy(g);
			GameObject.all.Clear();
			PlayerPrefs.prefs.Clear();
			Input.keysDown.Clear();
			Input.touches.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			nextLevel = null;
			Screen.SetResolution(1920, 1080, false, 0);
		}

		// Every object not kept goes; the level's objects all exist before any of them wakes, and start at once.
		public static void Load(string level)
		{
			foreach (GameObject g in GameObject.all.ToArray())
			{
				Transform root = g.transform;
				while (root.parent) root = root.parent;
				if (!root.gameObject.kept) Object.Destroy(g);
			}
			GameObject.all.RemoveAll(g => !g);
			Application.loadedLevelName = level;
			waking = new List<Component>();
			buildLevel(level);
			List<Component> woken = waking;
			waking = null;
			woken.ForEach(Wake);
			Starts();
		}

		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Starts();
			foreach (Behaviour b in GameObject.Live().OfType<Behaviour>())
				if (b && b.enabled) Call(b, "Update");
			Time.time += Time.deltaTime;
			Input.keysDown.Clear();
			Input.touches.Clear();
			if (nextLevel != null)
			{
				string level = nextLevel;
				nextLevel = null;
				Load(level);
			}
		}

		static void Starts()
		{
			foreach (Behaviour b in GameObject.Live().OfType<Behaviour>())
			{
				if (b && b.enabled && !b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
			}
		}

		internal static void Wake(Component c)
		{
			Call(c, "Awake");
			if (c is Behaviour b && b.enabled) Call(c, "OnEnable");
		}

		// Calls the method, public or not, where the object's class or a base class declares it.
		internal static void Call(object target, string method, params object[] args)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(i => i.Name == method && i.GetParameters().Length == args.Length);
				if (m != null)
				{
					m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
					return;
				}
			}
		}
	}
}
