// Stand-in for the Unity engine (UnityEngine), which cannot be had here: a scene of GameObjects with
// the engine's lifecycle calls, coroutines and invokes on simulated time that the host advances,
// PlayerPrefs in a file, Resources from the build output. EngineHost is the host's side.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component {
		private Transform _parent;
		public readonly List<Transform> children = new List<Transform>();
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent {
			get { return _parent; }
			set {
				_parent?.children.Remove(this);
				_parent = value;
				_parent?.children.Add(this);
			}
		}

		/// <summary>A direct child by name, active or not.</summary>
		public Transform Find(string name) {
			return children.FirstOrDefault(c => c.name == name);
		}
	}

	public class GameObject : Object {
		internal static readonly List<GameObject> all = new List<GameObject>();
		private readonly List<Component> components = new List<Component>();
		private bool active = true;
		public readonly Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			all.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			bool wasActive = activeInHierarchy;
			active = value;
			if (wasActive != activeInHierarchy) {
				Propagate(!wasActive);
			}
		}

		/// <summary>Enables (Awake once, then OnEnable) or disables this object and its active children.</summary>
		private void Propagate(bool enable) {
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) {
				if (enable) {
					behaviour.Enable();
				} else {
					behaviour.Disable();
				}
			}
			foreach (Transform child in transform.children.ToList()) {
				if (child.gameObject.active) {
					child.gameObject.Propagate(enable);
				}
			}
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			if (activeInHierarchy && component is MonoBehaviour behaviour) {
				behaviour.Enable();
			}
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>() {
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		/// <summary>The components on this object and its active descendants.</summary>
		public T[] GetComponentsInChildren<T>() {
			if (!activeInHierarchy) {
				return new T[0];
			}
			return components.OfType<T>()
				.Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		/// <summary>An active object by name, or by a path from a root such as "/UI Root/Camera".</summary>
		public static GameObject Find(string name) {
			if (!name.StartsWith("/")) {
				return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
			}
			string[] path = name.Substring(1).Split('/');
			GameObject found = all.FirstOrDefault(g => g.transform.parent == null && g.name == path[0] && g.active);
			foreach (string part in path.Skip(1)) {
				found = found?.transform.children.FirstOrDefault(c => c.name == part && c.gameObject.active)?.gameObject;
			}
			return found;
		}
	}

	public class MonoBehaviour : Component {
		private class Routine {
			public IEnumerator steps;
			public float resumeAt;
		}

		private class Repeat {
			public string method;
			public float nextAt;
			public float rate;
		}

		private bool awoken;
		internal bool started;
		private readonly List<Routine> routines = new List<Routine>();
		private readonly List<Repeat> repeats = new List<Repeat>();

		internal void Call(string method, params object[] arguments) {
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, arguments);
		}

		internal void Enable() {
			if (!awoken) {
				awoken = true;
				Call("Awake");
			}
			Call("OnEnable");
		}

		internal void Disable() {
			routines.Clear();
			Call("OnDisable");
		}

		/// <summary>Runs the routine at once to its first yield.</summary>
		public void StartCoroutine(IEnumerator routine) {
			Step(new Routine { steps = routine });
		}

		private void Step(Routine routine) {
			routines.Remove(routine);
			if (routine.steps.MoveNext()) {
				routine.resumeAt = EngineHost.Time + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0);
				routines.Add(routine);
			}
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			repeats.Add(new Repeat { method = methodName, nextAt = EngineHost.Time + time, rate = repeatRate });
		}

		public void CancelInvoke() {
			repeats.Clear();
		}

		internal void RunDue() {
			foreach (Repeat repeat in repeats.ToList()) {
				while (repeat.nextAt <= EngineHost.Time && repeats.Contains(repeat)) {
					repeat.nextAt += repeat.rate;
					Call(repeat.method);
				}
			}
			foreach (Routine routine in routines.ToList()) {
				if (routine.resumeAt <= EngineHost.Time && routines.Contains(routine)) {
					Step(routine);
				}
			}
		}
	}

	public class WaitForSeconds {
		public readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// The host's side of the engine: the host builds the scene, then runs frames and presses the
	/// back key.
	/// </summary>
	public static class EngineHost {
		/// <summary>A power of two, so that whole seconds fall on frames exactly.</summary>
		public const float FrameSeconds = 0.125f;
		private static int frames;
		public static float Time { get { return frames * FrameSeconds; } }
		public static bool BackPressed;
		public static bool HasQuit;

		/// <summary>Ends the scene (OnDisable on what is active) and starts anew at time 0.</summary>
		public static void Reset() {
			foreach (GameObject root in GameObject.all.Where(g => g.transform.parent == null).ToList()) {
				root.SetActive(false);
			}
			GameObject.all.Clear();
			PlayerPrefs.values = null;
			frames = 0;
			HasQuit = false;
		}

		private static List<MonoBehaviour> ActiveBehaviours() {
			return GameObject.all.Where(g => g.transform.parent == null)
				.SelectMany(g => g.GetComponentsInChildren<MonoBehaviour>()).ToList();
		}

		/// <summary>One frame: Start where not yet called, Update, then due invokes and coroutines.</summary>
		public static void Frame() {
			frames++;
			foreach (MonoBehaviour behaviour in ActiveBehaviours()) {
				if (!behaviour.started) {
					behaviour.started = true;
					behaviour.Call("Start");
				}
			}
			foreach (MonoBehaviour behaviour in ActiveBehaviours()) {
				behaviour.Call("Update");
			}
			foreach (MonoBehaviour behaviour in ActiveBehaviours()) {
				behaviour.RunDue();
			}
		}

		public static void Wait(float seconds) {
			for (int i = (int)Math.Round(seconds / FrameSeconds); i > 0; i--) {
				Frame();
			}
		}

		public static void PressBack() {
			BackPressed = true;
			Frame();
			BackPressed = false;
		}
	}

	public record struct Vector3(float x, float y, float z);

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	/// <summary>Kept in a plain text file, a "key\tvalue" line each, under persistentDataPath.</summary>
	public static class PlayerPrefs {
		internal static Dictionary<string, string> values;

		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		private static Dictionary<string, string> Values {
			get {
				return values ??= File.Exists(FilePath)
					? File.ReadAllLines(FilePath).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
					: new Dictionary<string, string>();
			}
		}

		public static int GetInt(string key) {
			return Values.TryGetValue(key, out string value) ? int.Parse(value) : 0;
		}

		public static void SetInt(string key, int value) {
			SetString(key, value.ToString());
		}

		public static string GetString(string key) {
			return Values.TryGetValue(key, out string value) ? value : "";
		}

		public static void SetString(string key, string value) {
			Values[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public static class Application {
		/// <summary>The setting PERSISTENT_DATA_PATH, else a folder under the user's local data.</summary>
		public static string persistentDataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d");

		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

		public static void Quit() {
			EngineHost.HasQuit = true;
		}
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class TextAsset : Object {
		public string text;
	}

	public static class Resources {
		/// <summary>A Texture2D for a .png, a TextAsset for a .txt under the output's Resources folder.</summary>
		public static Object Load(string path) {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName(path);
			if (File.Exists(file + ".png")) {
				return new Texture2D { name = name };
			}
			if (File.Exists(file + ".txt")) {
				return new TextAsset { name = name, text = File.ReadAllText(file + ".txt") };
			}
			return null;
		}
	}

	public enum KeyCode {
		Escape
	}

	public static class Input {
		public static bool GetKeyDown(KeyCode key) {
			return key == KeyCode.Escape && EngineHost.BackPressed;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public void PlayOneShot(AudioClip clip) {
			Console.WriteLine("Sound: " + clip.name);
		}
	}

	public class HideInInspector : Attribute {
	}
}
