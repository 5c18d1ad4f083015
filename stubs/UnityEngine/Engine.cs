// Stand-in for the Unity engine: frames, time, input, preferences, scenes and labels, with only the
// members that src/ calls and a few for the host. No physics, no renderer, no UI drawing.
using System;
using System.Linq;
using System.Collections.Generic;

namespace UnityEngine
{
	// For the host: the scene's objects, the build's scenes with a builder each, and one frame at a time.
	public static class Engine
	{
		public static readonly List<GameObject> objects = new();
		public static (string name, Action build)[] scenes;
		public static string activeScene;
		internal static object nextScene;
		static readonly Dictionary<GameObject, float> doomed = new();
		static float clock;

		public static void Load(int index)
		{
			objects.Clear();
			doomed.Clear();
			nextScene = null;
			activeScene = scenes[index].name;
			scenes[index].build();
		}

		public static void Frame()
		{
			var live = objects.ToArray();
			foreach (var message in new[] { "Start", "FixedUpdate", "Update", "LateUpdate" })
			{
				// Start only once, before the first Update.
				foreach (var b in Behaviours(live).Where(b => message != "Start" || !b.started))
				{
					b.started = true;
					b.Send(message);
				}
			}
			clock += Time.deltaTime;
			foreach (var o in doomed.Where(d => d.Value <= clock).Select(d => d.Key).ToArray())
			{
				doomed.Remove(o);
				objects.Remove(o);
			}
			Input.EndFrame();
			if (nextScene != null)
			{
				Load(nextScene as int? ?? Array.FindIndex(scenes, s => s.name == (string)nextScene));
			}
		}

		// Only game objects are destroyed, and a later request does not put the removal off.
		internal static void Destroy(GameObject obj, float t)
		{
			if (!doomed.TryGetValue(obj, out float due) || clock + t < due)
			{
				doomed[obj] = clock + t;
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours(GameObject[] live) =>
			live.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray()).Where(b => b.enabled);
	}

	public static class Time
	{
		public static float deltaTime => 0.02f;
	}

	public enum KeyCode { Space, UpArrow, RightArrow, LeftArrow, Alpha1, Alpha2, Alpha3, Escape }

	public static class Input
	{
		static readonly HashSet<string> held = new(), down = new(), up = new();
		static readonly Dictionary<string, float> axes = new();
		public static Vector3 mousePosition;

		public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
		public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
		public static bool GetKeyUp(KeyCode key) => up.Contains(key.ToString());
		public static bool GetMouseButtonDown(int button) => down.Contains("mouse" + button);
		public static bool GetMouseButtonUp(int button) => up.Contains("mouse" + button);
		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
		public static float GetAxisRaw(string axisName) => GetAxis(axisName);

		// For the host: a key by its KeyCode name, or "mouse0" for the left button, goes down or up.
		public static void SetKey(string key, bool isDown)
		{
			if (isDown ? held.Add(key) : held.Remove(key))
			{
				(isDown ? down : up).Add(key);
			}
		}

		public static void SetAxis(string axisName, float value) => axes[axisName] = value;

		// For the host: no key held, no axis set.
		public static void Reset()
		{
			held.Clear();
			axes.Clear();
			mousePosition = Vector3.zero;
		}

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
		}
	}

	public enum CursorLockMode { None, Confined }

	public static class Cursor
	{
		public static CursorLockMode lockState;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	// Kept in memory for as long as the program runs.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new();

		public static bool HasKey(string key) => values.ContainsKey(key);
		public static float GetFloat(string key) => values.GetValueOrDefault(key) as float? ?? 0;
		public static int GetInt(string key) => values.GetValueOrDefault(key) as int? ?? 0;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void DeleteKey(string key) => values.Remove(key);
	}

	public static class Application
	{
		public static bool quitAsked { get; private set; }
		public static void Quit() => quitAsked = true;
	}
}

namespace UnityEngine.SceneManagement
{
	// The load takes effect at the end of the frame.
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Engine.nextScene = sceneName;
		public static void LoadScene(int sceneBuildIndex) => Engine.nextScene = sceneBuildIndex;
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}
}
