// Stand-in for the Unity engine: the player's frame loop, physics, input, GUI, saving and the
// ad SDK's Java bridge, as plain as the scripts allow. There is no renderer and no audio.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	// The host's side: what the player does with scene files, frames and the device.
	public static class Host {
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly List<string> labels = new List<string>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		internal static bool loading;
		internal static string pendingLevel;
		static int frame;
		internal static float time { get { return frame * Time.deltaTime; } }

		// An asset is in no scene: no messages, not found, not destroyed by a level load.
		public static GameObject Asset(GameObject o) {
			foreach (GameObject g in o.Tree()) objects.Remove(g);
			return o;
		}
		public static List<GameObject> Live() { return objects.Where(o => o.activeInHierarchy).ToList(); }
		static List<MonoBehaviour> Behaviours() {
			return Live().SelectMany(o => o.components).OfType<MonoBehaviour>().Where(mb => mb.enabled).ToList();
		}

		public static void Tap(float x, float y) { GUI.tap = new Vector2(x, y); }
		public static void Touch(float x, float y) { Input.touches = new[] { new Touch { position = new Vector2(x, y), phase = TouchPhase.Stationary } }; }
		public static void Release() { Input.touches = new Touch[0]; }
		public static void Tilt(float x) { Input.acceleration = new Vector3(x, 0, 0); }

		public static void Send(GameObject o, string message, object arg = null) {
			foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().ToList())
				if (mb.enabled && o.activeInHierarchy) Call(mb, message, arg);
		}
		static void Call(MonoBehaviour mb, string message, object arg = null) {
			Tuple<Type, string> key = Tuple.Create(mb.GetType(), message);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = mb.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (m != null && !mb.destroyed)
				m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
		}
		internal static void Awake(MonoBehaviour mb) {
			if (mb.awoken || !mb.gameObject.activeInHierarchy) return;
			mb.awoken = true;
			Call(mb, "Awake");
		}

		public static void Frame() {
			frame++;
			if (pendingLevel != null) Load();
			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.started) { mb.started = true; Call(mb, "Start"); }
			foreach (MonoBehaviour mb in Behaviours()) if (mb.started) Call(mb, "Update");
			foreach (Coroutine c in coroutines.ToList())
				if (frame > c.frame && time >= c.due - 1e-4f) { coroutines.Remove(c); Step(c); }
			foreach (Tuple<MonoBehaviour, string, float> i in invokes.ToList())
				if (time >= i.Item3 - 1e-4f) { invokes.Remove(i); if (i.Item1) Call(i.Item1, i.Item2); }
			// Physics here runs after Update and coroutines; in Unity the physics step and its
			// trigger and collision messages come before Update.
			Physics.Step();
			foreach (MonoBehaviour mb in Behaviours()) if (mb.started) Call(mb, "LateUpdate");
			labels.Clear();
			foreach (MonoBehaviour mb in Behaviours()) if (mb.started) Call(mb, "OnGUI");
			GUI.tap = null;
			foreach (Object o in doomed.ToList()) Kill(o);
			doomed.Clear();
		}

		static void Load() {
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject o in objects.ToList()) Kill(o);
			coroutines.Clear();
			invokes.Clear();
			Physics.touching.Clear();
			Application.loadedLevelName = name;
			Console.WriteLine("level " + name);
			loading = true;
			scenes[name]();
			loading = false;
			foreach (MonoBehaviour mb in Live().SelectMany(o => o.components).OfType<MonoBehaviour>()) Awake(mb);
		}

		static void Kill(Object obj) {
			Component c = obj as Component;
			if (c != null) {
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject o = (GameObject)obj;
			if (o.transform.parent != null) o.transform.parent.children.Remove(o.transform);
			foreach (GameObject g in o.Tree().ToList()) {
				g.destroyed = true;
				foreach (Component k in g.components) k.destroyed = true;
				objects.Remove(g);
			}
		}

		internal static GameObject Copy(GameObject o, Transform parent) {
			GameObject c = new GameObject(o.name) { tag = o.tag, layer = o.layer, active = o.active };
			c.transform.parent = parent;
			c.transform.localPosition = o.transform.localPosition;
			c.transform.localRotation = o.transform.localRotation;
			c.transform.localScale = o.transform.localScale;
			foreach (Component k in o.components.Where(k => !(k is Transform))) {
				Component n = k.Copy();
				n.gameObject = c;
				c.components.Add(n);
			}
			foreach (Transform t in o.transform.children) Copy(t.gameObject, c.transform);
			return c;
		}

		// Runs a coroutine to its next yield and schedules the rest.
		internal static void Step(Coroutine c) {
			if (!c.owner || !c.routine.MoveNext()) return;
			// Any yielded value other than WaitForSeconds resumes the routine a frame later, where
			// Unity would wait for a yielded coroutine to finish.
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.frame = frame;
			c.due = time + (wait == null ? 0 : wait.seconds);
			coroutines.Add(c);
		}
	}

	public static class Physics {
		internal static HashSet<Tuple<int, int>> touching = new HashSet<Tuple<int, int>>();

		// Enter events, once per overlap, where one side has a Rigidbody.
		internal static void Step() {
			// Only Enter messages are sent; unlike Unity, there are no Stay or Exit messages, and
			// nothing is moved, dropped or pushed apart.
			List<BoxCollider> boxes = Boxes();
			int n = boxes.Count;
			Vector3[] min = new Vector3[n], max = new Vector3[n];
			for (int i = 0; i < n; i++) Bounds(boxes[i], out min[i], out max[i]);
			HashSet<Tuple<int, int>> now = new HashSet<Tuple<int, int>>();
			for (int i = 0; i < n; i++)
				for (int j = i + 1; j < n; j++) {
					BoxCollider a = boxes[i], b = boxes[j];
					bool overlap = true;
					for (int k = 0; k < 3; k++) overlap &= min[i][k] < max[j][k] && min[j][k] < max[i][k];
					if (!overlap || Root(a.transform) == Root(b.transform) || !Body(a.transform) && !Body(b.transform)) continue;
					Tuple<int, int> pair = Tuple.Create(Math.Min(a.id, b.id), Math.Max(a.id, b.id));
					if (!now.Add(pair) || touching.Contains(pair)) continue;
					if (a.isTrigger || b.isTrigger) {
						Host.Send(a.gameObject, "OnTriggerEnter", b);
						Host.Send(b.gameObject, "OnTriggerEnter", a);
					} else {
						Host.Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
						Host.Send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
					}
				}
			touching = now;
		}

		// The nearest box the ray enters within distance; boxes that hold the origin are skipped.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit();
			foreach (BoxCollider c in Boxes()) {
				Vector3 min, max;
				Bounds(c, out min, out max);
				float near = 0, far = distance;
				bool inside = true;
				for (int k = 0; k < 3; k++) {
					inside &= origin[k] > min[k] && origin[k] < max[k];
					if (Math.Abs(direction[k]) < 1e-9f) {
						if (origin[k] < min[k] || origin[k] > max[k]) far = -1;
						continue;
					}
					float t1 = (min[k] - origin[k]) / direction[k], t2 = (max[k] - origin[k]) / direction[k];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (inside || near > far) continue;
				distance = near;
				hitInfo.transform = c.transform;
			}
			return hitInfo.transform != null;
		}

		static List<BoxCollider> Boxes() { return Host.Live().SelectMany(o => o.components).OfType<BoxCollider>().Where(c => c.enabled).ToList(); }
		static Transform Root(Transform t) { return t.parent == null ? t : Root(t.parent); }
		static bool Body(Transform t) { return t != null && (t.GetComponent<Rigidbody>() != null || Body(t.parent)); }
		/// <summary>
		/// The box ignores the transform's rotation, unlike Unity, where a box collider turns with
		/// its object.
		/// </summary>
		static void Bounds(BoxCollider c, out Vector3 min, out Vector3 max) {
			Vector3 s = c.transform.lossyScale, center = c.transform.position + Vector3.Scale(c.center, s), size = Vector3.Scale(c.size, s);
			Vector3 half = new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)) * 0.5f;
			min = center - half;
			max = center + half;
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal float due;
	}

	public static class Time {
		/// <summary>
		/// Fixed at 1/60 of a second, where Unity measures each frame's real length.
		/// </summary>
		public static float deltaTime { get { return 1 / 60f; } }
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft }

	public static class Screen {
		/// <summary>
		/// Fixed at 1280 by 720, where Unity reports the device's real screen.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static ScreenOrientation orientation { get; set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input {
		public static Vector3 acceleration { get; internal set; }
		public static Touch[] touches { get; internal set; } = new Touch[0];
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) { Host.pendingLevel = name; }
	}

	// Kept in PlayerPrefs.txt in the working directory, read at first use.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;
		static Dictionary<string, string> Prefs {
			get {
				if (prefs == null) {
					prefs = new Dictionary<string, string>();
					if (File.Exists(file))
						foreach (string[] kv in File.ReadAllLines(file).Select(l => l.Split('\t', 2))) prefs[kv[0]] = kv[1];
				}
				return prefs;
			}
		}
		public static void SetString(string key, string value) { Prefs[key] = value; }
		public static string GetString(string key) { string v; return Prefs.TryGetValue(key, out v) ? v : ""; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static int GetInt(string key) { int v; return int.TryParse(GetString(key), out v) ? v : 0; }
		public static void DeleteAll() { Prefs.Clear(); }
		/// <summary>
		/// Prefs reach the file only here; Unity also writes them when the application quits.
		/// </summary>
		public static void Save() { File.WriteAllLines(file, Prefs.Select(kv => kv.Key + "\t" + kv.Value)); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		/// <summary>
		/// Draws nothing; Unity shows the line in the editor's Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public class GUIStyle {
		public int fontSize;
	}

	public class GUISkin {
		public GUIStyle label = new GUIStyle();
	}

	// Immediate-mode GUI: a button is pressed by the pending tap (pixels, y from the top).
	public static class GUI {
		internal static Vector2? tap;
		public static GUISkin skin { get; } = new GUISkin();
		public static bool Button(Rect position, Texture2D image) {
			if (tap == null || !position.Contains(tap.Value)) return false;
			tap = null;
			return true;
		}
		public static void Label(Rect position, string text) { Host.labels.Add(text); }
	}

	// Stand-in for the ad SDK's Java classes: each call is printed and kept in calls.
	public class AndroidJavaObject {
		public static readonly List<string> calls = new List<string>();
		readonly string className;
		public AndroidJavaObject(string className, params object[] args) {
			this.className = className;
			Record("new", args);
		}
		public void Call(string methodName, params object[] args) { Record(methodName, args); }
		void Record(string method, object[] args) {
			string call = "java " + className + "." + method + "(" + string.Join(", ", args.Select(Text)) + ")";
			calls.Add(call);
			Console.WriteLine(call);
		}
		static string Text(object a) {
			IEnumerable list = a as IEnumerable;
			return list != null && !(a is string) ? "[" + string.Join(", ", list.Cast<object>().Select(Text)) + "]" : Convert.ToString(a, CultureInfo.InvariantCulture);
		}
	}
}
