// A plain stand-in for what the game engine does as the host: the screen, the clock, input, levels
// and the frame loop that calls each script by name. The example and the tests share it. Not the
// engine itself: see the README.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 1920, height = 1080;
	}

	public static class Time
	{
		public static float deltaTime = 1f / 60f, time;
	}

	public static class Input
	{
		/// <summary>Set by the host for each frame; keys that go down are cleared after it.</summary>
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<string> keysDown = new HashSet<string>();

		public static float GetAxis (string axisName) => axes.GetValueOrDefault(axisName);
		public static bool GetKeyDown (string name) => keysDown.Contains(name);
	}

	public static class Application
	{
		public static string loadedLevelName;
		internal static string levelToLoad;

		/// <summary>At the end of this frame, removes every object and builds the level again.</summary>
		public static void LoadLevel (string name) { levelToLoad = name; }
	}

	/// <summary>The engine's side: levels, prefabs and the frame loop.</summary>
	public static class Engine
	{
		/// <summary>The host's loader for each level, by name.</summary>
		public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		internal static readonly List<GameObject> scene = new List<GameObject>();

		/// <summary>Removes every object and builds the level through its loader.</summary>
		public static void Load (string name)
		{
			scene.Clear();
			Application.levelToLoad = null;
			Application.loadedLevelName = name;
			levels[name]();
		}

		/// <summary>Takes an object and its children out of the scene until Instantiate copies them in.</summary>
		public static GameObject Prefab (GameObject original)
		{
			foreach (Component t in original.transform.GetComponentsInChildren(typeof(Transform)))
				scene.Remove(t.gameObject);
			return original;
		}

		/// <summary>One frame: Start once on each new script of an active object, then Update on all,
		/// then LateUpdate on all. Objects made during the frame start on the next.</summary>
		public static void Frame ()
		{
			List<MonoBehaviour> scripts = Scripts();
			foreach (MonoBehaviour s in scripts.Where(s => !s.started))
			{
				s.started = true;
				GameObject.Call(s, "Start");
			}
			foreach (MonoBehaviour s in scripts)
				GameObject.Call(s, "Update");
			foreach (MonoBehaviour s in scripts)
				GameObject.Call(s, "LateUpdate");
			Time.time += Time.deltaTime;
			Input.keysDown.Clear();
			if (Application.levelToLoad != null)
				Load(Application.levelToLoad);
		}

		/// <summary>Draws the screen: OnGUI on each script that has started.</summary>
		public static void DrawGUI ()
		{
			foreach (MonoBehaviour s in Scripts().Where(s => s.started))
				GameObject.Call(s, "OnGUI");
		}

		/// <summary>Draws the editor's scene view: OnDrawGizmos on each script.</summary>
		public static void DrawGizmos ()
		{
			foreach (MonoBehaviour s in Scripts())
				GameObject.Call(s, "OnDrawGizmos");
		}

		static List<MonoBehaviour> Scripts () =>
			scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
	}
}
