// Stand-in for the Unity engine: only the members the game calls, and a frame loop (Engine) that
// the host program runs. No rendering, physics, audio output or scene files: the host builds the
// start scene in code, and the levels are only names in the build list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public GameObject gameObject { get { return this; } }
		public void SetActive(bool value) { activeSelf = value; }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		/// <summary>
		/// Awake waits here for the next Engine.Frame, whereas Unity calls it within AddComponent
		/// when the object is active.
		/// </summary>
		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		// Finds an object by name among those that are active themselves.
		public static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name && o.activeSelf); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Transform parent { get; private set; }
		/// <summary>
		/// The child is not removed from an earlier parent's list and a null parent throws, unlike
		/// Unity, where SetParent moves the child and null makes it a root.
		/// </summary>
		public void SetParent(Transform parent)
		{
			this.parent = parent;
			parent.children.Add(this);
		}
		public Transform GetChild(int index) { return children[index]; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Nothing ever clears isPlaying here, unlike Unity, where it turns false once playback
		/// ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(string methodName) { StartCoroutine((IEnumerator)Call(methodName)); }
		public void StartCoroutine(IEnumerator routine) { Engine.Start(routine); }
		public void Invoke(string methodName, float time) { StartCoroutine(InvokeLater(methodName, time)); }
		IEnumerator InvokeLater(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Call(methodName);
		}
		// Unity finds these methods by name, private ones included.
		internal object Call(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method == null ? null : method.Invoke(this, null);
		}
		public static void print(object message) { Console.WriteLine(message); }
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// The load is done when LoadLevelAsync returns, so yielding one waits a single frame.
	public class AsyncOperation { }

	public enum KeyCode { Escape }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum RuntimePlatform { OSXEditor, Android }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object other) { return other is Vector3 v && this == v; }
		public override int GetHashCode() { return HashCode.Combine(x, y, z); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			return new Vector3(a.x * (1 - t) + b.x * t, a.y * (1 - t) + b.y * t, a.z * (1 - t) + b.z * t);
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static T Get<T>(string key, T none) { return prefs.TryGetValue(key, out object value) && value is T t ? t : none; }
		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, ""); }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Application
	{
		// The build list: StartScene, then Level1 to Level30.
		static readonly List<string> scenes = Enumerable.Range(0, 31).Select(i => i == 0 ? "StartScene" : "Level" + i).ToList();
		public static int targetFrameRate;
		public static int loadedLevel { get; private set; }
		public static NetworkReachability internetReachability;
		public static RuntimePlatform platform;

		/// <summary>
		/// An unknown name gives index -1, which is stored as loadedLevel without loading anything,
		/// whereas Unity reports an error and loads nothing.
		/// </summary>
		public static void LoadLevel(string name) { LoadLevel(scenes.IndexOf(name)); }
		// A level keeps every object, since the game's UI stays across levels; StartScene is built anew.
		public static void LoadLevel(int index)
		{
			loadedLevel = index;
			if (index != 0)
			{
				return;
			}
			// The start scene is torn down and rebuilt within the call, whereas Unity completes a
			// load in the next frame.
			Engine.objects.Clear();
			Engine.routines.Clear();
			Engine.startSceneBuilder();
		}
		public static AsyncOperation LoadLevelAsync(string name)
		{
			LoadLevel(name);
			return new AsyncOperation();
		}
		public static void Quit() { Engine.quit = true; }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	// The player loop, run by the host: each Frame is 1/60 s of real time.
	public static class Engine
	{
		internal class Routine
		{
			public IEnumerator body;
			public int frame;
			public float wait;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static int frame;
		public static Action startSceneBuilder;
		public static bool quit;

		// Held down for the next frame only.
		public static void Press(KeyCode key) { keys.Add(key); }

		// Runs at once up to the first yield, as Unity does.
		internal static void Start(IEnumerator body)
		{
			Routine routine = new Routine { body = body, frame = frame };
			if (Step(routine))
			{
				routines.Add(routine);
			}
		}
		static bool Step(Routine routine)
		{
			if (!routine.body.MoveNext())
			{
				return false;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.wait = wait == null ? 0 : wait.seconds;
			return true;
		}

		public static void Frame()
		{
			frame++;
			Time.deltaTime = Time.timeScale / 60f;
			// Only each object's own activeSelf counts, so a behaviour under an inactive parent
			// still gets Awake, Start and Update, unlike Unity, which goes by activeInHierarchy.
			List<MonoBehaviour> live = objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour behaviour in live.Where(b => !b.awoken))
			{
				behaviour.awoken = true;
				behaviour.Call("Awake");
			}
			foreach (MonoBehaviour behaviour in live.Where(b => b.enabled && !b.started))
			{
				behaviour.started = true;
				behaviour.Call("Start");
			}
			foreach (MonoBehaviour behaviour in live.Where(b => b.started && b.enabled && b.gameObject.activeSelf))
			{
				behaviour.Call("Update");
			}
			// Coroutines started during this frame go on from the next one.
			foreach (Routine routine in routines.ToList())
			{
				if (routine.frame == frame || !routines.Contains(routine) || (routine.wait -= Time.deltaTime) > 0)
				{
					continue;
				}
				if (!Step(routine))
				{
					routines.Remove(routine);
				}
			}
			keys.Clear();
		}
	}
}
