// Stand-in for the Unity engine (not rebuilt): the player loop that runs the scripts, and the static services that src/ calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		public const float frameTime = 0.02f;
		public static List<GameObject> objects = new List<GameObject> ();
		public static List<string> lines = new List<string> ();
		public static Action<int> builder;
		public static int scene, sceneToLoad;
		public static KeyCode key;
		internal static List<Coroutine> coroutines = new List<Coroutine> ();
		internal static bool building;
		internal static System.Random random = new System.Random ();

		public static void Write (string line)
		{
			lines.Add (line);
		}

		public static void Load (int index)
		{
			objects.Clear ();
			coroutines.Clear ();
			scene = index;
			sceneToLoad = 0;
			building = true;
			builder (index);
			building = false;
			foreach (GameObject o in objects.ToList ())
			{
				if (o.transform.parent == null && o.activeSelf)
				{
					o.Switch (true);
				}
			}
			Start (Scripts ());
		}

		static List<MonoBehaviour> Scripts ()
		{
			return objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
		}

		static bool Runs (MonoBehaviour script)
		{
			return script.enabled && script.gameObject.activeInHierarchy;
		}

		static void Start (List<MonoBehaviour> scripts)
		{
			foreach (MonoBehaviour script in scripts)
			{
				if (!script.started && Runs (script))
				{
					script.started = true;
					script.Call ("Start");
				}
			}
		}

		/// <summary>
		/// Each frame runs only Start, Update and coroutines; Unity also calls FixedUpdate and
		/// LateUpdate, which never reach scripts here.
		/// </summary>
		public static void Frame ()
		{
			Time.deltaTime = frameTime * Time.timeScale;
			List<MonoBehaviour> scripts = Scripts ();
			Start (scripts);
			foreach (MonoBehaviour script in scripts)
			{
				if (script.started && Runs (script))
				{
					script.Call ("Update");
				}
			}
			foreach (Coroutine coroutine in coroutines.ToList ())
			{
				coroutine.done = coroutine.done || !coroutine.owner.gameObject.activeInHierarchy;
				if (!coroutine.done && (coroutine.wait -= Time.deltaTime) < Time.deltaTime / 2)
				{
					coroutine.Step ();
				}
			}
			coroutines.RemoveAll (c => c.done);
			if (sceneToLoad > 0)
			{
				Load (sceneToLoad);
			}
		}
	}

	public static class Time
	{
		public static float deltaTime, timeScale = 1;
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public static class Input
	{
		/// <summary>
		/// True only for the key Host put in Engine.key, whereas Unity reports any key held down.
		/// </summary>
		public static bool GetKey (KeyCode key)
		{
			return Engine.key == key;
		}
	}

	public static class Random
	{
		public static int Range (int min, int max)
		{
			return Engine.random.Next (min, max);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Ints only, kept in memory; Unity also stores floats and strings and persists them.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue = 0)
		{
			return ints.GetValueOrDefault (key, defaultValue);
		}

		public static void SetInt (string key, int value)
		{
			ints[key] = value;
		}

		public static void DeleteAll ()
		{
			ints.Clear ();
		}
	}

	public static class Application
	{
		public static void OpenURL (string url)
		{
			Engine.Write ("open URL " + url);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Engine.Write (message.ToString ());
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene (int sceneBuildIndex)
		{
			Engine.Write ("load scene " + sceneBuildIndex);
			Engine.sceneToLoad = sceneBuildIndex;
		}
	}
}
