// A plain stand-in for the Unity engine, which is not here: only the members that src/, the example
// and the tests call. The host (example/) fills GameObject.room and calls PlayerLoop.Frame once a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; this.a = 1; }
	}

	public struct Bounds {
		public Vector3 center, extents;
	}

	public static class Mathf {
		public static float Sin(float f) { return MathF.Sin(f); }
		public static float Cos(float f) { return MathF.Cos(f); }
	}

	public static class Random {
		private static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Screen {
		public static int width = 800, height = 600;
	}

	/// <summary>
	/// One finger as mouse button 0; the host sets mousePosition and buttonHeld before each frame.
	/// </summary>
	public static class Input {
		public static Vector3 mousePosition;
		public static bool buttonHeld;
		private static bool held, down, up;

		internal static void NextFrame() {
			down = buttonHeld && !held;
			up = held && !buttonHeld;
			held = buttonHeld;
		}

		public static bool GetMouseButtonDown(int button) { return down; }
		public static bool GetMouseButton(int button) { return held; }
		public static bool GetMouseButtonUp(int button) { return up; }
	}

	public class Object {
		public string name;

		public static implicit operator bool(Object o) { return o != null; }

		/// <summary>
		/// Copies a GameObject into the room, with its components' field values and its children.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object {
			GameObject source = original as GameObject, copy = new GameObject(source.name + "(Clone)");
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.eulerAngles = source.transform.eulerAngles;
			foreach (Component component in source.components) {
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			for (int i = 0; i < source.transform.childCount; i++) {
				Transform child = Instantiate(source.transform.GetChild(i).gameObject).transform;
				Vector3 local = child.localPosition;
				child.parent = copy.transform;
				child.localPosition = local;
			}
			return copy as T;
		}
	}

	public class GameObject : Object {
		/// <summary>
		/// Every object in the room, in the order made; a prefab is kept out by taking it from here.
		/// </summary>
		public static readonly List<GameObject> room = new List<GameObject>();

		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name = "New Game Object") {
			this.name = name;
			transform = new Transform { gameObject = this };
			room.Add(this);
		}

		public static GameObject Find(string name) { return room.Find(g => g.name == name); }

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
	}

	/// <summary>
	/// Position and scale only; world position = parent's world position + parent's world scale times
	/// local. The z angle turns the sprite but nothing under it.
	/// </summary>
	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		private Transform parentTransform;
		private readonly List<Transform> children = new List<Transform>();
		private float angle;

		/// <summary>
		/// Keeps the world position, as Unity does.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Vector3 lossyScale {
			get {
				Vector3 s = parent == null ? new Vector3(1, 1, 1) : parent.lossyScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}

		public Vector3 position {
			get {
				if (parent == null) return localPosition;
				Vector3 p = parent.position, s = parent.lossyScale;
				return new Vector3(p.x + s.x * localPosition.x, p.y + s.y * localPosition.y, localPosition.z);
			}
			set {
				if (parent == null) { localPosition = value; return; }
				Vector3 p = parent.position, s = parent.lossyScale;
				localPosition = new Vector3((value.x - p.x) / s.x, (value.y - p.y) / s.y, value.z);
			}
		}

		/// <summary>
		/// Only z turns; it is kept between 0 and 360, as Unity reports it.
		/// </summary>
		public Vector3 eulerAngles {
			get { return new Vector3(0, 0, angle); }
			set { angle = (value.z % 360 + 360) % 360; }
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	/// <summary>
	/// The host's one call a frame: sets Time.deltaTime and the input, then calls each script's Start
	/// once, before its first Update, then its Update; like Unity, it finds them by name.
	/// </summary>
	public static class PlayerLoop {
		public static void Frame(float deltaTime) {
			Time.deltaTime = deltaTime;
			Input.NextFrame();
			MonoBehaviour[] behaviours = GameObject.room.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started)) {
				behaviour.started = true;
				call(behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in behaviours) call(behaviour, "Update");
		}

		private static void call(MonoBehaviour behaviour, string method) {
			behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
		}
	}

	public class Camera : Component {
		public float orthographicSize = 5;

		public static Camera main { get { return GameObject.room.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }

		private float unit { get { return 2 * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / unit + Screen.width / 2f, (p.y - c.y) / unit + Screen.height / 2f, p.z);
		}
	}

	/// <summary>
	/// A blank placeholder; size is in world units.
	/// </summary>
	public class Sprite : Object {
		public Vector2 size;
	}

	public class AudioClip : Object {
	}

	public class Material {
		public Color color = new Color(1, 1, 1);
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public int sortingOrder;

		public Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				return new Bounds { center = transform.position, extents = new Vector3(sprite.size.x * s.x / 2, sprite.size.y * s.y / 2, 0) };
			}
		}
	}

	public class Animator : Component {
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
	}

	/// <summary>
	/// Plays until stopped; with no clip nothing plays.
	/// </summary>
	public class AudioSource : Component {
		public AudioClip clip;
		public bool isPlaying;
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}

	/// <summary>
	/// Covers its object's sprite.
	/// </summary>
	public class Collider2D : Component {
		public bool enabled = true;

		public bool OverlapPoint(Vector2 point) {
			Bounds b = GetComponent<SpriteRenderer>().bounds;
			return enabled && Math.Abs(point.x - b.center.x) <= b.extents.x && Math.Abs(point.y - b.center.y) <= b.extents.y;
		}
	}

	public class BoxCollider2D : Collider2D {
	}

	public static class Physics2D {
		public static Collider2D[] OverlapPointAll(Vector2 point) {
			return GameObject.room.SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.OverlapPoint(point)).ToArray();
		}
	}
}
