// Stand-in for the Unity engine, which can't be had here: only the members that src/ calls, and a
// frame loop (Engine.Frame) that plays the engine's part. It draws, plays and loads nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		// Scripts test a reference with if (!field)
		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return Engine.objects.Where(g => g.activeSelf).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
		}
	}

	public class GameObject : Object
	{
		public string name;
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool CompareTag(string value)
		{
			return tag == value;
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			return components.OfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public class Transform : Component
	{
		public Transform parent;
		public Vector3 position;

		public void Translate(float x, float y, float z)
		{
			position = new Vector3(position.x + x, position.y + y, position.z + z);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Collider : Component
	{
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		public bool loop;
		public bool ignoreListenerPause;
		public bool ignoreListenerVolume;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string method, float delay)
		{
			// A negative repeat runs once
			InvokeRepeating(method, delay, -1);
		}

		public void InvokeRepeating(string method, float delay, float repeat)
		{
			Engine.timers.Add(new Engine.Timer { owner = this, method = method, due = Engine.time + delay, repeat = repeat });
		}

		// Runs to the first yield at once, like the engine
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { owner = this, routine = routine };
			if (Engine.Step(coroutine))
			{
				Engine.coroutines.Add(coroutine);
			}
			return coroutine;
		}

		internal object Call(string method)
		{
			MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return info == null ? null : info.Invoke(this, null);
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int steppedFrame;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// Plays the engine: each Frame runs Awake, Start, Update, then the coroutines and Invokes due.
	/// </summary>
	public static class Engine
	{
		internal class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public float due, repeat;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Timer> timers = new List<Timer>();
		// Scaled game time, as WaitForSeconds and Invoke count it
		internal static float time;
		static int frameCount;

		public static void Frame(float seconds)
		{
			frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.unscaledDeltaTime = seconds;
			time += Time.deltaTime;
			foreach (MonoBehaviour b in Live())
			{
				if (!b.awoken && b.gameObject.activeSelf)
				{
					b.awoken = true;
					b.Call("Awake");
				}
			}
			foreach (MonoBehaviour b in Live())
			{
				if (b.awoken && !b.started && b.enabled && b.gameObject.activeSelf)
				{
					b.started = true;
					IEnumerator routine = b.Call("Start") as IEnumerator;
					if (routine != null)
					{
						b.StartCoroutine(routine);
					}
				}
			}
			foreach (MonoBehaviour b in Live())
			{
				if (b.started && b.enabled && b.gameObject.activeSelf)
				{
					b.Call("Update");
				}
			}
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.owner.gameObject.activeSelf && c.steppedFrame != frameCount && c.resumeAt <= time && !Step(c))
				{
					coroutines.Remove(c);
				}
			}
			foreach (Timer t in timers.ToList())
			{
				if (t.owner.gameObject.activeSelf && t.due <= time)
				{
					t.owner.Call(t.method);
					t.due += t.repeat;
					if (t.repeat < 0)
					{
						timers.Remove(t);
					}
				}
			}
		}

		// Runs a coroutine to its next yield; false once it has ended
		internal static bool Step(Coroutine c)
		{
			c.steppedFrame = frameCount;
			if (!c.routine.MoveNext())
			{
				return false;
			}
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeAt = time + (wait == null ? 0 : wait.seconds);
			return true;
		}

		static List<MonoBehaviour> Live()
		{
			return objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		// Drops every object, coroutine and Invoke, for a new scene or a test
		public static void Reset()
		{
			objects.Clear();
			coroutines.Clear();
			timers.Clear();
			time = 0;
			Time.timeScale = 1;
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float unscaledDeltaTime;
		public static float timeScale = 1;
	}

	public static class Mathf
	{
		public static float MoveTowards(float current, float target, float maxDelta)
		{
			if (Math.Abs(target - current) <= maxDelta)
			{
				return target;
			}
			return current + Math.Sign(target - current) * maxDelta;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static void SetInt(string key, int value)
		{
			prefs[key] = value;
		}

		public static string GetString(string key)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is string ? (string)value : "";
		}

		public static void SetString(string key, string value)
		{
			prefs[key] = value;
		}

		public static bool HasKey(string key)
		{
			return prefs.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			prefs.Clear();
		}
	}

	public static class SystemInfo
	{
		// This machine's memory in MB; a run may set it to play a small device
		public static int systemMemorySize = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
	}

	/// <summary>
	/// Makes its request for real, at once. WWW_SERVER, when set, takes the place of the URL's scheme
	/// and host.
	/// </summary>
	public class WWW
	{
		public string error;

		public WWW(string url)
		{
			string server = Environment.GetEnvironmentVariable("WWW_SERVER");
			if (!string.IsNullOrEmpty(server))
			{
				url = server.TrimEnd('/') + new Uri(url).PathAndQuery;
			}
			try
			{
				using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
				{
					client.GetStringAsync(url).GetAwaiter().GetResult();
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}
	}

	public static class Application
	{
		// There are no scenes: whoever plays the host builds the next level's objects
		public static int loadedLevel;

		public static void LoadLevel(int level)
		{
			loadedLevel = level;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("Application.OpenURL: " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
		}
	}
}
