// Stand-in for the Unity engine, which can't be had here: only the members that the scripts and the
// example call. It runs no physics, rendering or sound; the host (example/) calls the messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 right => new Vector3 (1, 0, 0);
		public static Vector3 left => new Vector3 (-1, 0, 0);
		public static Vector3 operator * (Vector3 v, float f) => new Vector3 (v.x * f, v.y * f, v.z * f);
		public static Vector3 operator - (Vector3 v) => v * -1;
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
	}

	public class GameObject {
		public static List<GameObject> all = new List<GameObject> ();
		public string tag = "Untagged";
		public bool activeSelf = true;
		public List<Component> components = new List<Component> ();
		public Transform transform;

		public GameObject (string name) {
			transform = AddComponent<Transform> ();
			all.Add (this);
		}

		/// <summary>
		/// This only sets the flag; Unity also sends OnEnable or OnDisable, and this stub sends
		/// neither.
		/// </summary>
		public void SetActive (bool value) { activeSelf = value; }

		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		/// <summary>
		/// A tag that is not defined gives null here, while Unity throws.
		/// </summary>
		public static GameObject FindWithTag (string tag) => all.FirstOrDefault (g => g.activeSelf && g.tag == tag);

		/// <summary>Calls the method of that name, private ones too, on each component that has one.</summary>
		public void SendMessage (string methodName, object value = null) {
			foreach (Component component in components.ToArray ()) {
				// A name that no component has is ignored silently here; Unity's SendMessage logs
				// an error by default.
				MethodInfo method = component.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null) {
					method.Invoke (component, value == null ? null : new[] { value });
				}
			}
		}
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 eulerAngles;

		/// <summary>Moves along the local axes, as turned about y by eulerAngles.</summary>
		public void Translate (Vector3 v) {
			double a = eulerAngles.y * Math.PI / 180;
			float c = (float)Math.Cos (a), s = (float)Math.Sin (a);
			position = new Vector3 (position.x + v.x * c + v.z * s, position.y + v.y, position.z - v.x * s + v.z * c);
		}
	}

	public class MonoBehaviour : Component {
		public static List<IEnumerator> routines = new List<IEnumerator> ();

		/// <summary>Runs the routine to its first yield; StepCoroutines goes on with it, frame by frame.</summary>
		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext ()) {
				routines.Add (routine);
			}
		}

		public static void StepCoroutines () {
			foreach (IEnumerator routine in routines.ToArray ()) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				if (wait != null && (wait.seconds -= Time.deltaTime) > 0) {
					continue;
				}
				if (!routine.MoveNext ()) {
					routines.Remove (routine);
				}
			}
		}
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
	}

	/// <summary>Hands loads and quits on to the host through onLoad and onQuit.</summary>
	public static class Application {
		public static string loadedLevelName;
		public static Action<string> onLoad;
		public static Action onQuit;

		/// <summary>
		/// This only renames the level and calls onLoad; unlike Unity, no objects are unloaded or
		/// loaded.
		/// </summary>
		public static void LoadLevel (string name) {
			loadedLevelName = name;
			onLoad?.Invoke (name);
		}

		public static void Quit () { onQuit?.Invoke (); }
	}

	public static class Debug {
		public static void Log (object message) { Console.Error.WriteLine (message); }
	}

	public class Animator : Component {
		public Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public string played;
		public void SetBool (string name, bool value) { bools[name] = value; }
		public void Play (string state) { played = state; }
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
		public float mass = 1;
	}

	public class AudioSource : Component {
		public bool isPlaying;
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class Collider2D : Component { }

	public class Collision2D {
		public GameObject gameObject;
	}
}

namespace UnityEngine.UI {
	public class Image : Component { }
}

namespace UnityEngine.EventSystems {
	public class BaseEventData { }
	public interface IEventSystemHandler { }
}
