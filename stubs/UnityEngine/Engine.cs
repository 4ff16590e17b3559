// Stand-in for the Unity engine: levels, frames, physics, input and the player's saved values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	/// <summary>The host's side: it registers levels, hands in input and runs frames.</summary>
	public static class Engine {
		public static List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
		public static List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static int nextLevel = -1;

		/// <summary>
		/// Physics when time runs, Update, input cleared, then a level load asked for: the new
		/// level is built and each of its behaviours gets Start once, before the next frame.
		/// </summary>
		public static void Frame () {
			if (Time.timeScale > 0) {
				Physics.Step();
			}
			foreach (GameObject o in objects.ToArray()) {
				o.SendMessage("Update", SendMessageOptions.DontRequireReceiver);
			}
			Input.touches.Clear();
			Input.keys.Clear();
			if (nextLevel >= 0) {
				objects.Clear();
				Physics.touching.Clear();
				Application.loadedLevel = nextLevel;
				nextLevel = -1;
				levels[Application.loadedLevel].Value();
				foreach (GameObject o in objects.ToArray()) {
					o.SendMessage("Start", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	public enum RuntimePlatform { Android }

	public static class Application {
		public static RuntimePlatform platform;
		public static int loadedLevel;
		public static string loadedLevelName => Engine.levels[loadedLevel].Key;

		/// <summary>Done at the end of the frame.</summary>
		public static void LoadLevel (int index) {
			Engine.nextLevel = index;
		}

		public static void LoadLevel (string name) {
			LoadLevel(Engine.levels.FindIndex(level => level.Key == name));
		}

		public static void Quit () {
			Engine.quit = true;
		}
	}

	public static class Screen {
		public static int width = 480;
		public static int height = 800;
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime => timeScale / 60;
	}

	public enum TouchPhase { Began, Ended, Canceled }

	public struct Touch {
		public Vector3 position;
		public TouchPhase phase;
	}

	public enum KeyCode { Escape, R }

	/// <summary>The host adds this frame's touches and held keys.</summary>
	public static class Input {
		public static bool multiTouchEnabled;
		public static List<Touch> touches = new List<Touch>();
		public static List<KeyCode> keys = new List<KeyCode>();
		public static int touchCount => touches.Count;

		public static Touch GetTouch (int index) => touches[index];
		public static bool GetKey (KeyCode key) => keys.Contains(key);
		public static bool GetKeyDown (KeyCode key) => keys.Contains(key);
	}

	public static class Physics {
		internal static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

		static IEnumerable<BoxCollider> Boxes () {
			return Engine.objects.Select(o => o.GetComponent<BoxCollider>()).Where(box => box != null && box.enabled);
		}

		/// <summary>Moves rigidbodies by their velocity; sends trigger enter, stay and exit to both objects.</summary>
		internal static void Step () {
			foreach (GameObject o in Engine.objects) {
				Rigidbody body = o.GetComponent<Rigidbody>();
				if (body != null) {
					o.transform.position += body.velocity * Time.deltaTime;
				}
			}
			BoxCollider[] boxes = Boxes().ToArray();
			HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Length; i++) {
				for (int j = i + 1; j < boxes.Length; j++) {
					BoxCollider a = boxes[i], b = boxes[j];
					Vector3 d = a.transform.position + a.center - b.transform.position - b.center, s = a.size + b.size;
					if ((a.isTrigger || b.isTrigger) && (a.rigidbody != null || b.rigidbody != null)
						&& Math.Abs(d.x) * 2 < s.x && Math.Abs(d.y) * 2 < s.y && Math.Abs(d.z) * 2 < s.z) {
						now.Add((a, b));
					}
				}
			}
			foreach ((BoxCollider a, BoxCollider b) in now.Union(touching).ToArray()) {
				string message = !touching.Contains((a, b)) ? "OnTriggerEnter" : now.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerExit";
				a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
				b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
			}
			touching = now;
		}

		/// <summary>The nearest enabled box on a layer in the mask that the ray enters within the distance.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hit, float distance, int layerMask) {
			hit = new RaycastHit();
			foreach (BoxCollider box in Boxes().Where(box => (1 << box.gameObject.layer & layerMask) != 0)) {
				Vector3 low = box.transform.position + box.center - box.size * 0.5f, high = low + box.size;
				float near = 0, far = distance;
				for (int i = 0; i < 3; i++) {
					float o = ray.origin[i], d = ray.direction[i];
					if (d == 0) {
						far = o < low[i] || o > high[i] ? -1 : far;
					} else {
						float t1 = (low[i] - o) / d, t2 = (high[i] - o) / d;
						near = Math.Max(near, Math.Min(t1, t2));
						far = Math.Min(far, Math.Max(t1, t2));
					}
				}
				if (near <= far) {
					distance = near;
					hit.point = ray.origin + ray.direction * near;
					hit.transform = box.transform;
				}
			}
			return hit.transform != null;
		}
	}

	/// <summary>Kept in a plain text file in the working folder, one key=value a line.</summary>
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";

		static Dictionary<string, string> Read () {
			return File.Exists(file) ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		}

		public static int GetInt (string key) {
			return Read().TryGetValue(key, out string value) ? int.Parse(value) : 0;
		}

		public static void SetInt (string key, int value) {
			Dictionary<string, string> values = Read();
			values[key] = "" + value;
			File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine(message);
		}
	}
}
