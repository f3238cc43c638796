// Stand-in for the Unity engine's objects: game objects, components, transforms and their messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		/// <summary>
		/// Anything but a GameObject is ignored here, and the object and its children are marked
		/// destroyed at once; Unity also removes a destroyed component and defers destruction to
		/// the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (!go) return;
			go.destroyed = true;
			foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
			foreach (Component c in go.components)
			{
				Engine.Call(c, "OnDestroy");
				c.destroyed = true;
			}
		}

		public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).kept = true;
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool kept;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			transform = AddComponent<Transform>();
		}

		internal static IEnumerable<Component> Live() => all.Where(g => g).SelectMany(g => g.components).ToArray();
		public static GameObject Find(string name) => all.FirstOrDefault(g => g && g.name == name);

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(r.type.IsInstanceOfType)) AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			if (Engine.waking != null) Engine.waking.Add(c);
			else Engine.Wake(c);
			return c;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();
		public T[] GetComponentsInChildren<T>() where T : Component =>
			components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

		public void SendMessage(string methodName) { foreach (Component c in components.ToArray()) Engine.Call(c, methodName); }
		public void SendMessage(string methodName, object value) { foreach (Component c in components.ToArray()) Engine.Call(c, methodName, new[] { value }); }

		public GUIText guiText => GetComponent<GUIText>();
		public Camera camera => GetComponent<Camera>();
		public Animation animation => GetComponent<Animation>();
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public GUIText guiText => gameObject.guiText;
		public Camera camera => gameObject.camera;
		public Animation animation => gameObject.animation;
		public Renderer renderer => gameObject.renderer;
		public Collider collider => gameObject.collider;
	}

	public class Behaviour : Component
	{
		bool on = true;
		internal bool started;

		public bool enabled
		{
			get => on;
			// Enabling calls OnEnable, but disabling calls no OnDisable, unlike Unity.
			set
			{
				bool wake = value && !on;
				on = value;
				if (wake) Engine.Call(this, "OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component
	{
		Transform mParent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition, localEulerAngles;

		public Transform parent
		{
			get => mParent;
			set
			{
				mParent?.children.Remove(this);
				mParent = value;
				value?.children.Add(this);
			}
		}
		/// <summary>
		/// Only the parent's position is added here; Unity also applies the parent's rotation and
		/// scale.
		/// </summary>
		public Vector3 position
		{
			get => mParent ? mParent.position + localPosition : localPosition;
			set => localPosition = mParent ? value - mParent.position : value;
		}
		/// <summary>
		/// Angles are summed with the parent's here, while Unity composes the rotations.
		/// </summary>
		public Vector3 eulerAngles
		{
			get => mParent ? mParent.eulerAngles + localEulerAngles : localEulerAngles;
			set => localEulerAngles = mParent ? value - mParent.eulerAngles : value;
		}
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
		public void Rotate(float x, float y, float z) => localEulerAngles = localEulerAngles + new Vector3(x, y, z);

		// Undoes the position and the heading about Y.
		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 d = point - position;
			float a = eulerAngles.y * Mathf.Deg2Rad, cos = Mathf.Cos(a), sin = Mathf.Sin(a);
			return new Vector3(d.x * cos - d.z * sin, d.y, d.x * sin + d.z * cos);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material() };
		public Material material { get => materials[0]; set => materials[0] = value; }
	}

	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1);
		public Vector2 mainTextureOffset, mainTextureScale = new Vector2(1, 1);
		/// <summary>
		/// The property name is ignored and the main texture always changes; Unity sets the named
		/// property.
		/// </summary>
		public void SetTextureOffset(string propertyName, Vector2 offset) => mainTextureOffset = offset;
		public void SetTextureScale(string propertyName, Vector2 scale) => mainTextureScale = scale;
		public override string ToString() => color + " offset " + mainTextureOffset + " scale " + mainTextureScale;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class Camera : Behaviour
	{
		public static Camera[] allCameras => GameObject.Live().OfType<Camera>().Where(c => c.enabled).ToArray();

		// A plain orthographic mapping: 100 pixels a world unit around the camera, looking along +z.
		public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position
			+ new Vector3((position.x - Screen.width / 2f) / 100, (position.y - Screen.height / 2f) / 100, 0), new Vector3(0, 0, 1));
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public AudioClip clip, playing;
		/// <summary>
		/// Records the clip and plays no sound.
		/// </summary>
		public void Play() => playing = clip;
	}

	public class Animation : Behaviour
	{
		public string playing;
		public void Play() => Play("default");
		public void Play(string animation) => playing = animation;
	}

	public class TextAsset : Object { }
}
