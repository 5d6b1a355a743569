// Stand-in for the Unity engine (UnityEngine and UnityEngine.SceneManagement), not Unity itself: only the
// members that the game's scripts, AdManager and the start program call, and a plain frame loop (Engine)
// in place of Unity's player. What a player would see is printed: scenes, objects shown or hidden, texts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity on fixed 0.02-second frames. Loading a scene destroys every object that is
	/// not kept, then calls Awake and then Start on the new scripts. Each frame advances an async
	/// load, steps any due coroutines, and then calls Update and LateUpdate.
	/// </summary>
	public class Object
	{
		public string name;
		internal bool kept, destroyed;

		public static implicit operator bool(Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			return (object)a == b || !a && !b;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			target.kept = true;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform = new Transform();
		public bool activeSelf { get; internal set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
		}

		public void SetActive(bool value)
		{
			if (activeSelf != value)
			{
				Console.WriteLine(name + (value ? " shown" : " hidden"));
			}
			activeSelf = value;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour)
			{
				Engine.scripts.Add((MonoBehaviour)component);
			}
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}
	}

	public class Transform
	{
		public Vector3 position;
		public Quaternion rotation;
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

	public struct Quaternion
	{
	}

	public class MonoBehaviour : Component
	{
		public void Invoke(string methodName, float time)
		{
			StartCoroutine(Delay(GetType().GetMethod(methodName, Engine.any), time));
		}

		IEnumerator Delay(MethodInfo method, float time)
		{
			yield return new WaitForSeconds(time);
			method.Invoke(this, null);
		}

		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)GetType().GetMethod(methodName, Engine.any).Invoke(this, null));
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Routine running = new Engine.Routine { owner = this, routine = routine };
			Engine.routines.Add(running);
			Engine.Step(running);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AsyncOperation
	{
		public float progress;
		public bool isDone;
		internal int scene;
	}

	public class AudioSource : Component
	{
		public float volume = 1;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}
	}

	public class Camera : Component
	{
	}

	public class HideInInspector : Attribute
	{
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime;
	}

	public static class Mathf
	{
		public static float Floor(float f)
		{
			return (float)Math.Floor(f);
		}

		public static int RoundToInt(float f)
		{
			return (int)Math.Round(f);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		public static int loadedLevel
		{
			get { return Engine.scene; }
		}

		public static void LoadLevel(int index)
		{
			Engine.Load(index);
		}
	}

	// Kept in a plain text file in the working directory, a "Key=value" line each, read and written on each call.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";

		static Dictionary<string, string> Read()
		{
			return File.Exists(file) ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => pair[1]) : new Dictionary<string, string>();
		}

		public static float GetFloat(string key)
		{
			string value;
			return Read().TryGetValue(key, out value) ? float.Parse(value, CultureInfo.InvariantCulture) : 0;
		}

		public static int GetInt(string key)
		{
			// Unity keeps ints and floats apart and gives the default for a key of the other type,
			// but GetInt here truncates whatever number is stored.
			return (int)GetFloat(key);
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, string> prefs = Read();
			prefs[key] = value.ToString();
			File.WriteAllLines(file, prefs.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	// The stand-in's player: the scenes in build order, the live objects, and one frame loop.
	internal static class Engine
	{
		public const float frame = 0.02f;
		internal const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		public static string[] scenes;
		public static Action<int> build;
		internal static int scene;
		internal static double clock;
		internal static long frames;
		internal static AsyncOperation loading;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		internal static List<Routine> routines = new List<Routine>();

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public double due;
			public long startedFrame;
		}

		internal static void Step(Routine running)
		{
			if (running.routine.MoveNext())
			{
				WaitForSeconds wait = running.routine.Current as WaitForSeconds;
				// Anything yielded except WaitForSeconds waits one frame here, whereas Unity waits
				// for a yielded AsyncOperation or coroutine to finish.
				running.due = clock + (wait == null ? 0 : wait.seconds);
				running.startedFrame = frames;
			}
			else
			{
				routines.Remove(running);
			}
		}

		public static void Load(int index)
		{
			foreach (GameObject o in objects)
			{
				o.destroyed = !o.kept;
				o.components.ForEach(c => c.destroyed = o.destroyed);
			}
			objects.RemoveAll(o => o.destroyed);
			scripts.RemoveAll(s => s.destroyed);
			routines.RemoveAll(r => r.owner.destroyed);
			loading = null;
			scene = index;
			Console.WriteLine("Scene " + scenes[index]);
			int first = scripts.Count;
			build(index);
			List<MonoBehaviour> loaded = scripts.GetRange(first, scripts.Count - first);
			loaded.ForEach(s => Call(s, "Awake"));
			loaded.ForEach(s => Call(s, "Start"));
		}

		public static void Frame()
		{
			frames++;
			Time.deltaTime = frame * Time.timeScale;
			clock += Time.deltaTime;
			if (loading != null && loading.progress < 0.9f)
			{
				loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
			}
			else if (loading != null)
			{
				loading.isDone = true;
				Load(loading.scene);
			}
			foreach (Routine running in routines.ToArray())
			{
				// Coroutines here, and Update and LateUpdate below, keep running on hidden
				// objects, and only destroyed owners are skipped; Unity stops both on an inactive
				// GameObject.
				if (running.owner && running.startedFrame < frames && clock + 1e-5 >= running.due)
				{
					Step(running);
				}
			}
			scripts.ToList().ForEach(s => Call(s, "Update"));
			scripts.ToList().ForEach(s => Call(s, "LateUpdate"));
		}

		static void Call(MonoBehaviour script, string method)
		{
			if (script)
			{
				script.GetType().GetMethod(method, any)?.Invoke(script, null);
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			// Loads at once, within this call, whereas Unity's LoadScene completes on the next
			// frame.
			Engine.Load(Array.IndexOf(Engine.scenes, sceneName));
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return Engine.loading = new AsyncOperation { scene = Array.IndexOf(Engine.scenes, sceneName) };
		}
	}
}

namespace UnityEngine.Advertisements
{
}
