// Stand-in for the Unity engine (UnityEngine and UnityEngine.SceneManagement): only the members that
// the game's scripts call, and a plain frame loop with scene loading (Engine) in place of the Unity
// player. It renders nothing; the scenes' objects are built by the stand-in in Scenes.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }

		/// <summary>
		/// Prints at most two decimals without trailing zeros, whereas Unity prints a fixed number
		/// of decimals.
		/// </summary>
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	/// <summary>
	/// Plain rotation: its Euler angles only.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string name { get { return gameObject.name; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		private Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion localRotation;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// The child keeps its localPosition, so its world position moves with the new
				// parent; Unity's parent setter keeps the world position instead.
				if (parentTransform == null) Engine.roots.Remove(gameObject); else parentTransform.children.Remove(this);
				parentTransform = value;
				if (value == null) Engine.roots.Add(gameObject); else value.children.Add(this);
			}
		}

		public Vector3 position
		{
			// Sums local positions up the chain and ignores the parents' rotation and scale, which
			// Unity applies.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Quaternion rotation
		{
			// Adds Euler angles up the chain, which matches Unity's quaternion product only for
			// turns about one axis.
			get { return parent == null ? localRotation : new Quaternion { eulerAngles = parent.rotation.eulerAngles + localRotation.eulerAngles }; }
			set { localRotation = parent == null ? value : new Quaternion { eulerAngles = value.eulerAngles - parent.rotation.eulerAngles }; }
		}

		public Transform FindChild(string name) { return children.Find(child => child.name == name); }
	}

	public class GameObject
	{
		public string name;
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		private bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.roots.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) { active = value; }

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		/// <summary>
		/// Awake does not run here but on the next Engine frame; Unity runs it inside AddComponent
		/// when the object is active.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		/// <summary>
		/// Calls the method, private ones too, on every script of this object that has it.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			// Objects lacking the method are skipped silently and inactive objects are reached
			// too; Unity by default logs an error when nothing receives the message and skips
			// inactive objects.
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
				script.Call(methodName, value);
		}

		public static GameObject Find(string name) { return Engine.Find(name, true); }

		public override string ToString() { return name + " (UnityEngine.GameObject)"; }
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(routine); }
		public void StartCoroutine(string methodName) { StartCoroutine((IEnumerator)Call(methodName, null)); }
		public void StartCoroutine(string methodName, object value) { StartCoroutine((IEnumerator)Call(methodName, value)); }

		internal object Call(string methodName, object value)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return null;
			try { return method.Invoke(this, method.GetParameters().Length == 0 ? null : new object[] { value }); }
			catch (TargetInvocationException e) { throw e.InnerException; }
		}
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Material
	{
		public string name;
		public Material(string name) { this.name = name; }
	}

	public class Renderer : Component { public Material material; }

	public class TextMesh : Component { public string text = ""; }

	public class AudioSource : Component
	{
		/// <summary>
		/// Stays true until Stop; in Unity it turns false by itself when a non-looping clip ends.
		/// </summary>
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener { public static float volume = 1f; }

	public enum RigidbodyConstraints { None = 0, FreezePositionY = 4, FreezeAll = 126 }

	public class Rigidbody : Component { public RigidbodyConstraints constraints; }

	public static class Time
	{
		public static float timeScale = 1f;
		public static float time;
		public static float deltaTime { get { return Engine.frameTime * timeScale; } }
		public static float unscaledDeltaTime { get { return Engine.frameTime; } }
	}

	public static class Input
	{
		/// <summary>
		/// The key the player holds this frame, or null.
		/// </summary>
		public static string heldKey;
		public static bool GetKey(string name) { return name == heldKey; }
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static void LoadLevel(string name) { Engine.LoadScene(name); }
		public static void Quit() { Console.WriteLine("application quit"); Engine.quit = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>
	/// No leaderboard service here: every report answers false.
	/// </summary>
	public static class Social
	{
		public static void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
	}

	/// <summary>
	/// Kept in PlayerPrefs.txt in the working folder, one key=value a line, so a restart keeps progress.
	/// </summary>
	public static class PlayerPrefs
	{
		private const string file = "PlayerPrefs.txt";
		private static Dictionary<string, string> prefs;

		private static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs == null)
				{
					prefs = new Dictionary<string, string>();
					if (File.Exists(file))
						foreach (string line in File.ReadAllLines(file))
							prefs[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
				}
				return prefs;
			}
		}

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static string GetString(string key) { return HasKey(key) ? Prefs[key] : ""; }
		public static int GetInt(string key) { int value; return int.TryParse(GetString(key), out value) ? value : 0; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		/// <summary>
		/// Every set rewrites the whole file; Unity writes to disk on PlayerPrefs.Save or when the
		/// application quits.
		/// </summary>
		public static void SetString(string key, string value) { Prefs[key] = value; Save(); }
		public static void DeleteAll() { Prefs.Clear(); Save(); }

		private static void Save() { File.WriteAllLines(file, Prefs.Select(pref => pref.Key + "=" + pref.Value)); }
	}

	/// <summary>
	/// The stand-in's frame loop. A scene load takes effect at the end of the frame: the old scene's
	/// objects and coroutines go, Scenes builds the new one and Awake runs on its active scripts. Each
	/// frame: Awake and Start where not yet run, Update, coroutines, LateUpdate.
	/// </summary>
	public static class Engine
	{
		public const float frameTime = 1f / 30f;
		public static bool quit;
		internal static List<GameObject> roots = new List<GameObject>();
		private static List<Routine> routines = new List<Routine>();
		private static string pendingScene;
		private static int frameCount;

		private class Routine
		{
			public IEnumerator body;
			public int frame;
			public float time;
		}

		public static void LoadScene(string name) { pendingScene = name; }

		public static void Frame()
		{
			AwakeNew();
			foreach (MonoBehaviour script in Scripts().Where(script => !script.started))
			{
				script.started = true;
				script.Call("Start", null);
			}
			Run("Update");
			// A routine goes on after its script's object is deactivated, until a scene load
			// clears it; Unity stops the coroutines of a deactivated object.
			foreach (Routine routine in routines.ToList())
				if (frameCount >= routine.frame && Time.time >= routine.time) Step(routine);
			Run("LateUpdate");
			frameCount++;
			Time.time += Time.deltaTime;
			if (pendingScene != null) Load();
		}

		internal static void StartCoroutine(IEnumerator body) { Step(new Routine { body = body }); }

		private static void Step(Routine routine)
		{
			routines.Remove(routine);
			if (!routine.body.MoveNext()) return;
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.frame = frameCount + 1;
			routine.time = Time.time + (wait == null ? 0f : wait.seconds);
			routines.Add(routine);
		}

		private static void Load()
		{
			string scene = pendingScene;
			pendingScene = null;
			roots.Clear();
			routines.Clear();
			Console.WriteLine("scene " + scene + " loaded at " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + "s");
			Scenes.Build(scene);
			AwakeNew();
		}

		/// <summary>
		/// Runs Awake once on each active script that has not had it.
		/// </summary>
		private static void AwakeNew()
		{
			foreach (MonoBehaviour script in Scripts().Where(script => !script.awoken))
			{
				script.awoken = true;
				script.Call("Awake", null);
			}
		}

		private static void Run(string methodName)
		{
			foreach (MonoBehaviour script in Scripts())
				if (script.gameObject.activeInHierarchy && script.gameObject.components.Contains(script)) script.Call(methodName, null);
		}

		private static List<MonoBehaviour> Scripts()
		{
			return All().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
		}

		public static IEnumerable<GameObject> All() { return roots.ToList().SelectMany(root => Tree(root.transform)); }

		private static IEnumerable<GameObject> Tree(Transform top)
		{
			return new[] { top.gameObject }.Concat(top.children.ToList().SelectMany(Tree));
		}

		/// <summary>
		/// Finds an object by name, or by a path "a/b" from an object named a; inactive ones too when
		/// activeOnly is false.
		/// </summary>
		public static GameObject Find(string path, bool activeOnly)
		{
			string[] names = path.Split('/');
			foreach (GameObject go in All().Where(go => go.name == names[0]))
			{
				Transform found = go.transform;
				for (int i = 1; i < names.Length && found != null; i++) found = found.FindChild(names[i]);
				if (found != null && (!activeOnly || found.gameObject.activeInHierarchy)) return found.gameObject;
			}
			return null;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
	}
}
