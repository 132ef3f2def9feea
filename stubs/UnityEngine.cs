// A plain stand-in of the Unity engine, not Unity itself: only the members that the scripts in src/
// call, and the engine's part of running them (Engine), frame by frame at 1/60 s. There is no
// renderer, sound device or physics: AudioSource and Rigidbody2D change nothing that can be seen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Only a GameObject can be passed here and its components are shallow copies, while
		/// Unity's Instantiate also accepts a single component.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var from = (GameObject)original;
			var copy = new GameObject(from.name) { tag = from.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.components.AddRange(from.components.Select(c => c.Copy(copy)));
			Engine.scene.Add(copy);
			return copy;
		}
		public static void Destroy (Object obj, float t) => Engine.destroys.Add(((GameObject)obj, Engine.time + t));
	}

	public class GameObject : Object {
		public string tag;
		public Transform transform = new();
		internal List<Component> components = new();
		internal bool started;
		public GameObject (string name) => this.name = name;
		public GameObject gameObject => this;
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public T GetComponent<T> () where T : Component => components.OfType<T>().FirstOrDefault();
		public void AddComponent (Type type) {
			components.Add((Component)Activator.CreateInstance(type));
			components.Last().gameObject = this;
		}
		public static GameObject Find (string name) => Engine.scene.FirstOrDefault(o => o.name == name);
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
		public Collider2D collider2D => gameObject.GetComponent<Collider2D>();
		internal Component Copy (GameObject to) {
			var c = (Component)MemberwiseClone();
			c.gameObject = to;
			return c;
		}
	}
	public class Behaviour : Component { public bool enabled = true; }
	public class MonoBehaviour : Behaviour {
		public void StartCoroutine (IEnumerator routine) => Engine.Resume(routine);
	}
	/// <summary>
	/// Unlike Unity, where Transform is a Component and position is a property returning a copy,
	/// position here is a field, so Program can set position.y directly.
	/// </summary>
	public class Transform { public Vector3 position; public Quaternion rotation; }
	public struct Vector2 {
		public float x, y;
		public static Vector2 up => new Vector2 { y = 1 };
		public static Vector2 operator * (Vector2 v, float d) => new Vector2 { x = v.x * d, y = v.y * d };
	}
	public struct Vector3 { public float x, y; }
	public struct Quaternion { }
	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class SpriteRenderer : Component { public Sprite sprite; }
	public class GUIText : Component { public string text; }
	public class Collider2D : Behaviour { }
	/// <summary>
	/// The force is ignored and bodies never move, unlike Unity's physics.
	/// </summary>
	public class Rigidbody2D : Component { public void AddForce (Vector2 force) { } }
	public class AudioSource : Component {
		public float pitch = 1;
		public void Play () { }
		public void PlayOneShot (AudioClip clip) { }
	}
	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}
	public enum KeyCode { Escape }
	public static class Input { public static bool GetKeyDown (KeyCode key) => Engine.pressed == key; }
	public static class Application { public static void LoadLevel (string name) => Engine.next = name; }
	/// <summary>
	/// Always 1/60 s, where Unity gives each frame's real duration.
	/// </summary>
	public static class Time { public static float deltaTime => 1 / 60f; }
	public static class Mathf { public static float Floor (float f) => MathF.Floor(f); }
	public static class Random {
		static readonly System.Random random = new();
		public static int Range (int min, int max) => random.Next(min, max);
	}
	public static class Debug { public static void Log (object message) => Console.Error.WriteLine(message); }
	public static class PlayerPrefs {
		/// <summary>
		/// Held only in memory for the run, where Unity saves them between runs.
		/// </summary>
		static readonly Dictionary<string, int> prefs = new();
		public static bool HasKey (string key) => prefs.ContainsKey(key);
		public static int GetInt (string key) => prefs.GetValueOrDefault(key);
		public static void SetInt (string key, int value) => prefs[key] = value;
	}

	/// <summary>The player's loop: the level's objects, and one frame of messages to their scripts.</summary>
	public static class Engine {
		public static Action<string> Levels;
		public static string level;
		internal static string next;
		public static List<GameObject> scene = new();
		public static HashSet<(GameObject, GameObject)> contacts = new();
		internal static List<(GameObject, double)> destroys = new();
		static List<(IEnumerator, double)> waits = new();
		internal static KeyCode? pressed;
		static long frame;
		internal static double time => frame / 60.0;

		public static void Load (string name) {
			scene.Clear();
			contacts.Clear();
			destroys.Clear();
			waits.Clear();
			(level, next) = (name, null);
			Levels(name);
		}

		/// <summary>Runs one frame; true when it loaded another level.</summary>
		public static bool Frame (GameObject clicked = null, KeyCode? key = null) {
			frame++;
			pressed = key;
			foreach (var o in scene.Where(o => !o.started).ToList()) {
				o.started = true;
				Send(o, "Start");
			}
			var on = scene.Where(o => o.GetComponent<Collider2D>() is { enabled: true }).ToList();
			var now = on.SelectMany((a, i) => on.Skip(i + 1).Where(b => Overlap(a, b)).Select(b => (a, b))).ToHashSet();
			foreach (var (a, b) in now) Pair(a, b, "OnTriggerStay2D");
			foreach (var (a, b) in contacts.Except(now).ToList()) Pair(a, b, "OnTriggerExit2D");
			contacts = now;
			if (clicked?.GetComponent<Collider2D>() is { enabled: true }) {
				Send(clicked, "OnMouseDown");
				Send(clicked, "OnMouseUp");
			}
			foreach (var o in scene.ToList()) Send(o, "Update");
			foreach (var routine in Due(waits)) Resume(routine);
			foreach (var o in Due(destroys)) scene.Remove(o);
			pressed = null;
			if (next == null) return false;
			Load(next);
			return true;
		}

		internal static void Resume (IEnumerator routine) {
			if (routine.MoveNext())
				waits.Add((routine, time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
		}

		// Takes out of the list what is due by now.
		static List<T> Due<T> (List<(T, double)> list) {
			var due = list.Where(e => e.Item2 <= time + 1e-6).ToList();
			list.RemoveAll(due.Contains);
			return due.Select(e => e.Item1).ToList();
		}

		// Each collider is a fixed 1 x 1 box round its object's position.
		static bool Overlap (GameObject a, GameObject b) =>
			Math.Abs(a.transform.position.x - b.transform.position.x) < 1
			&& Math.Abs(a.transform.position.y - b.transform.position.y) < 1;
		static void Pair (GameObject a, GameObject b, string message) {
			Send(a, message, b.GetComponent<Collider2D>());
			Send(b, message, a.GetComponent<Collider2D>());
		}
		// Sends a message to the object's scripts by name, to private methods too, as Unity does.
		static void Send (GameObject o, string message, params object[] args) {
			foreach (var s in o.components.OfType<MonoBehaviour>())
				s.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(s, args);
		}
	}
}
