// Stand-in for the engine's runtime (namespace UnityEngine): frames, scenes loaded through builders
// that the host registers, coroutines, input that the host sets, PlayerPrefs kept in a file and art
// looked up in Resources/. Only the members that the game's scripts call and the host needs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// The host's side of the engine: scenes, frames and contacts.
	/// </summary>
	public static class Engine {

		public const float FrameTime = 1f / 60;
		public static bool Over;
		public static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<GameObject> doomed = new List<GameObject> ();
		internal static int frameCount;
		internal static string nextScene;
		internal static AsyncOperation loading;
		static float clock;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static readonly List<Routine> routines = new List<Routine> ();

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float until;
		}

		public static void AddScene (string name, Action build) {
			scenes[name] = build;
		}

		/// <summary>
		/// The old scene's objects go and the builder registered under the name makes the new ones.
		/// </summary>
		public static void Load (string name) {
			foreach (GameObject obj in objects) obj.destroyed = true;
			objects.Clear ();
			routines.Clear ();
			if (loading != null) loading.isDone = true;
			loading = null;
			Console.WriteLine ("[scene] " + name);
			scenes[name] ();
		}

		/// <summary>
		/// Start once on each script that has not started, Update on each, then the coroutines; a
		/// scene load asked for during the frame happens at its end.
		/// </summary>
		public static void Frame () {
			Time.deltaTime = FrameTime * Time.timeScale;
			clock += Time.deltaTime;
			List<MonoBehaviour> scripts = new List<MonoBehaviour> ();
			foreach (GameObject obj in objects) {
				foreach (Component component in obj.components) {
					if (component is MonoBehaviour) scripts.Add ((MonoBehaviour)component);
				}
			}
			foreach (MonoBehaviour script in scripts) {
				if (!script.started && Live (script)) {
					script.started = true;
					Call (script, "Start", null);
				}
			}
			foreach (MonoBehaviour script in scripts) {
				if (script.started && Live (script)) Call (script, "Update", null);
			}
			foreach (Routine routine in routines.ToArray ()) {
				if (routine.owner.gameObject.destroyed) {
					routines.Remove (routine);
				} else if (routine.body.Current is AsyncOperation ? ((AsyncOperation)routine.body.Current).isDone : routine.frame < frameCount && clock >= routine.until) {
					Step (routine);
				}
			}
			foreach (GameObject obj in doomed) {
				obj.destroyed = true;
				obj.transform.parent = null;
				objects.Remove (obj);
			}
			doomed.Clear ();
			if (loading != null && loading.allowSceneActivation) nextScene = loading.scene;
			frameCount++;
			if (nextScene != null) {
				string name = nextScene;
				nextScene = null;
				Load (name);
			}
		}

		/// <summary>
		/// The player meets the other object's trigger or solid collider: both objects' scripts are told.
		/// False where either is missing or the other has no enabled collider of that kind.
		/// </summary>
		public static bool Contact (GameObject player, GameObject other, bool trigger) {
			if (player == null || other == null) return false;
			Collider2D hit = (Collider2D)other.components.Find (component => component is Collider2D && ((Collider2D)component).enabled && ((Collider2D)component).isTrigger == trigger);
			if (hit == null) return false;
			if (trigger) {
				other.SendMessage ("OnTriggerEnter2D", player.GetComponent<Collider2D> ());
				player.SendMessage ("OnTriggerEnter2D", hit);
			} else {
				other.SendMessage ("OnCollisionEnter2D", new Collision2D { gameObject = player });
				player.SendMessage ("OnCollisionEnter2D", new Collision2D { gameObject = other });
			}
			return true;
		}

		static bool Live (MonoBehaviour script) {
			return script.enabled && script.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// Calls a script's method by name, whatever its access; what it throws is printed and play goes on.
		/// </summary>
		internal static object Call (MonoBehaviour script, string methodName, object value) {
			MethodInfo method = script.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return null;
			try {
				return method.Invoke (script, method.GetParameters ().Length == 0 ? null : new object[] { value });
			} catch (TargetInvocationException e) {
				Error (e.InnerException);
				return null;
			}
		}

		internal static void Error (Exception e) {
			Console.WriteLine ("[error] " + e.GetType ().Name + ": " + e.Message);
		}

		internal static void Run (MonoBehaviour owner, IEnumerator body) {
			Routine routine = new Routine { owner = owner, body = body };
			routines.Add (routine);
			Step (routine);
		}

		static void Step (Routine routine) {
			try {
				if (!routine.body.MoveNext ()) {
					routines.Remove (routine);
					return;
				}
			} catch (Exception e) {
				Error (e);
				routines.Remove (routine);
				return;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.frame = frameCount;
			routine.until = clock + (wait == null ? 0 : wait.seconds);
		}

		internal static string Number (float value) {
			return value.ToString ("0.##", CultureInfo.InvariantCulture);
		}
	}

	public class AsyncOperation {

		public bool allowSceneActivation = true;
		public bool isDone;
		internal string scene;
	}

	public class WaitForSeconds {

		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Application {

		public static void LoadLevel (string name) {
			Engine.nextScene = name;
		}

		public static AsyncOperation LoadLevelAsync (string name) {
			Engine.loading = new AsyncOperation { scene = name };
			return Engine.loading;
		}

		public static void Quit () {
			Console.WriteLine ("[quit]");
			Engine.Over = true;
		}

		public static void OpenURL (string url) {
			Console.WriteLine ("[url] " + url);
		}

		/// <summary>
		/// Nothing is rendered, so the screenshot is a blank picture.
		/// </summary>
		public static void CaptureScreenshot (string path, int superSize) {
			Directory.CreateDirectory (Path.GetDirectoryName (path));
			File.WriteAllBytes (path, Convert.FromBase64String ("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII="));
			Console.WriteLine ("[screenshot] " + path);
		}
	}

	public static class Time {

		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Screen {

		public static int width = 1920;
		public static int height = 1080;
	}

	public static class Random {

		static readonly System.Random random = new System.Random ();

		public static int Range (int min, int max) {
			return random.Next (min, max);
		}

		public static float Range (float min, float max) {
			return min + (float)random.NextDouble () * (max - min);
		}
	}

	public enum KeyCode { Space, C, Delete, Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {

		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>
	/// The host sets the keys down this frame, the axes and the touches.
	/// </summary>
	public static class Input {

		public static readonly List<KeyCode> keys = new List<KeyCode> ();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static readonly List<Touch> touches = new List<Touch> ();

		public static bool GetKeyDown (KeyCode key) {
			return keys.Contains (key);
		}

		public static float GetAxis (string axisName) {
			float value;
			axes.TryGetValue (axisName, out value);
			return value;
		}

		public static int touchCount { get { return touches.Count; } }

		public static Touch GetTouch (int index) {
			return touches[index];
		}
	}

	/// <summary>
	/// Art is looked up as Resources/PATH.png beside the program; the asset is named after the file.
	/// </summary>
	public static class Resources {

		public static T Load<T> (string path) where T : Object, new () {
			if (!File.Exists (Path.Combine (AppContext.BaseDirectory, "Resources", path + ".png"))) return null;
			T asset = new T ();
			asset.name = Path.GetFileName (path);
			return asset;
		}
	}

	/// <summary>
	/// Int values kept in PlayerPrefs.txt in the working folder, a "key=value" line each.
	/// </summary>
	public static class PlayerPrefs {

		const string FileName = "PlayerPrefs.txt";

		static Dictionary<string, int> Read () {
			Dictionary<string, int> values = new Dictionary<string, int> ();
			if (File.Exists (FileName)) {
				foreach (string line in File.ReadAllLines (FileName)) {
					int split = line.LastIndexOf ('=');
					values[line.Substring (0, split)] = int.Parse (line.Substring (split + 1), CultureInfo.InvariantCulture);
				}
			}
			return values;
		}

		static void Write (Dictionary<string, int> values) {
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, int> pair in values) lines.Add (pair.Key + "=" + pair.Value.ToString (CultureInfo.InvariantCulture));
			File.WriteAllLines (FileName, lines);
		}

		public static int GetInt (string key) {
			int value;
			Read ().TryGetValue (key, out value);
			return value;
		}

		public static void SetInt (string key, int value) {
			Dictionary<string, int> values = Read ();
			values[key] = value;
			Write (values);
		}

		public static void DeleteAll () {
			Write (new Dictionary<string, int> ());
		}
	}

	public static class Debug {

		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public struct RaycastHit2D {

		public float distance;
	}

	/// <summary>
	/// Physics is not simulated: a ray hits nothing.
	/// </summary>
	public static class Physics2D {

		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction) {
			return new RaycastHit2D ();
		}
	}

	public struct Vector2 {

		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2 (Vector3 v) {
			return new Vector2 (v.x, v.y);
		}

		public static implicit operator Vector3 (Vector2 v) {
			return new Vector3 (v.x, v.y, 0);
		}

		public override string ToString () {
			return "(" + Engine.Number (x) + ", " + Engine.Number (y) + ")";
		}
	}

	public struct Vector3 {

		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator - (Vector3 v) {
			return new Vector3 (-v.x, -v.y, -v.z);
		}
	}

	public struct Quaternion {

		public static Quaternion identity = new Quaternion ();
	}

	public struct Rect {

		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains (Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}
}
