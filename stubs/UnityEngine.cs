// A stand-in for the Unity engine, not Unity: nothing is drawn or played; what would be seen or heard is printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class SerializeField : Attribute {}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		/// <summary>
		/// Any index other than 0 or 1 gives z here, while Unity's Vector3 indexer throws for
		/// indexes outside 0 to 2.
		/// </summary>
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color green => new Color (0, 1, 0);
		public override string ToString () => $"RGBA({r}, {g}, {b}, {a})";
	}

	public enum KeyCode { E, Escape, KeypadEnter, LeftShift, Return }

	public static class Input {
		internal static HashSet<KeyCode> keys = new ();
		public static bool GetKey (KeyCode key) => keys.Contains (key);
		/// <summary>
		/// This is true on every frame the key is in the set, unlike Unity, where GetKeyDown is
		/// true only on the frame the key goes down.
		/// </summary>
		public static bool GetKeyDown (KeyCode key) => keys.Contains (key);
	}

	public enum CursorLockMode { None, Locked }

	public static class Cursor {
		public static CursorLockMode lockState;
		public static bool visible = true;
	}

	public static class Debug {
		static string last;
		/// <summary>
		/// A message equal to the last printed one is dropped here, unlike Unity, which logs each
		/// call.
		/// </summary>
		public static void Log (object message) {
			if (message.ToString () != last) {
				Console.WriteLine (last = message.ToString ());
			}
		}

		/// <summary>
		/// Draws nothing here, whereas Unity draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay (Vector3 start, Vector3 direction) {}
	}

	public static class Application {
		public static bool isQuitting;
		public static void LoadLevel (int index) { Engine.pending = index; }
		public static void Quit () { isQuitting = true; }
	}

	public class GameObject {
		public string name, tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new ();
		internal string look = "shown";
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.scene.Add (this);
		}

		public void SetActive (bool value) { activeSelf = value; }

		public T AddComponent<T> () where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public static GameObject Find (string name) => Engine.scene.FirstOrDefault (o => o.activeSelf && o.name == name);
		internal string path => transform.parent == null ? name : transform.parent.gameObject.path + "/" + name;
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public bool CompareTag (string tag) => gameObject.tag == tag;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Transform : Component {
		/// <summary>
		/// forward is a plain field fixed at +z here; in Unity it follows the transform's rotation.
		/// </summary>
		public Vector3 position, forward = new Vector3 (0, 0, 1);
		public Transform parent;
		public Transform Find (string name) => Engine.scene.FirstOrDefault (o => o.transform.parent == this && o.name == name)?.transform;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class Light : Behaviour {
		public Color color = new Color (1, 1, 1);
	}

	public class Collider : Component {
		public Vector3 size;
		public bool isTrigger;
		internal bool Holds (Vector3 point) => Enumerable.Range (0, 3).All (i => Math.Abs (point[i] - transform.position[i]) <= size[i] / 2);
	}

	public class BoxCollider : Collider {}

	public class CharacterController : Collider {
		public float height;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awake, started;
		public void Invoke (string methodName, float time) {
			Engine.timers.Add ((Engine.time + time, () => Engine.Call (this, methodName)));
		}

		public void StartCoroutine (string methodName, object value) {
			Engine.Resume ((IEnumerator) Engine.Call (this, methodName, value));
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class AudioClip {
		public string name;
		public float length;
		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name, length = (float) lengthSamples / frequency };
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public void Play () { Console.WriteLine (gameObject.path + " plays " + clip.name); }
		public void Stop () { Console.WriteLine (gameObject.path + " stops " + clip.name); }
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
	}

	public static class Physics {
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit) {
			hit = default;
			// Triggers are skipped here, while Unity's Raycast hits triggers by default.
			foreach (var box in Engine.All<Collider> ().Where (c => !c.isTrigger)) {
				float near = 0, far = float.MaxValue;
				for (int i = 0; i < 3; i++) {
					float low = box.transform.position[i] - box.size[i] / 2 - origin[i];
					float enter = low / direction[i], leave = (low + box.size[i]) / direction[i];
					near = Math.Max (near, Math.Min (enter, leave));
					far = Math.Min (far, Math.Max (enter, leave));
				}
				if (near > 0 && near <= far && (hit.collider == null || near < hit.distance)) {
					hit = new RaycastHit { collider = box, distance = near };
				}
			}
			return hit.collider != null;
		}
	}

	// The player loop, run by the start; levels stand for Unity's build settings.
	static class Engine {
		internal static Action[] levels;
		internal static int? pending;
		internal static List<GameObject> scene = new ();
		internal static List<(float due, Action run)> timers = new ();
		static HashSet<(Collider, Collider)> inside = new ();
		static int frame;
		internal static float time => frame / 10f;
		internal static List<T> All<T> () => scene.Where (o => o.activeSelf).SelectMany (o => o.components.OfType<T> ()).ToList ();

		internal static object Call (object target, string method, params object[] args) => target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (target, args);

		internal static void Resume (IEnumerator routine) {
			if (routine.MoveNext ()) {
				timers.Add ((time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), () => Resume (routine)));
			}
		}

		internal static void Frame () {
			if (pending != null) {
				scene.Clear ();
				timers.Clear ();
				levels[pending.Value] ();
				pending = null;
			}
			foreach (var m in All<MonoBehaviour> ().Where (m => !m.awake)) {
				m.awake = true;
				Call (m, "Awake");
			}
			foreach (var m in All<MonoBehaviour> ().Where (m => !m.started)) {
				m.started = true;
				Call (m, "Start");
			}
			foreach (var trigger in All<Collider> ().Where (c => c.isTrigger)) {
				foreach (var controller in All<CharacterController> ()) {
					bool was = inside.Remove ((trigger, controller)), now = trigger.Holds (controller.transform.position);
					if (now) {
						inside.Add ((trigger, controller));
					}
					if (now || was) {
						foreach (var m in trigger.gameObject.components) {
							Call (m, now ? was ? "OnTriggerStay" : "OnTriggerEnter" : "OnTriggerExit", controller);
						}
					}
				}
			}
			foreach (var m in All<MonoBehaviour> ()) {
				Call (m, "Update");
			}
			frame++;
			foreach (var timer in timers.Where (t => t.due < time + 0.05f).OrderBy (t => t.due).ToList ()) {
				timers.Remove (timer);
				timer.run ();
			}
			foreach (var o in scene) {
				string look = !o.activeSelf ? "hidden" : string.Join (", ", o.components.Select (c => c switch {
					Light light => light.enabled ? light.color.ToString () : "off",
					UI.Text text => text.text,
					CharacterController controller => "height " + controller.height,
					_ => null
				}).OfType<string> ().DefaultIfEmpty ("shown"));
				if (look != o.look) {
					Console.WriteLine (o.path + ": " + (o.look = look));
				}
			}
		}
	}
}

namespace UnityEngine.UI {

	public class Text : UnityEngine.Component {
		public string text;
	}
}
