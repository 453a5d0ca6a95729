// Stand-in for Unity (UnityEngine): the host that holds the scene and runs the frame loop on input lines, with Time, Screen, Debug, Resources and Application.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine {
	public static class Time {
		public static float time, deltaTime, timeScale = 1;
	}

	public static class Screen {
		public static int width = 800, height = 600;
		public static bool lockCursor;
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// What the start registered under each path; a GameObject there is a prefab, outside the scene.
	public static class Resources {
		public static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path) {
			Object asset;
			assets.TryGetValue(path, out asset);
			return asset;
		}
	}

	public static class Application {
		public static int loadedLevel, levelCount;

		public static void LoadLevel(int index) { Engine.levelToLoad = index; }
		public static void Quit() { Engine.quit = true; }
	}

	// Input: one line a step, "<frames> <token>...", held for that many frames: Axis=value (_ for a space),
	// a held key or button (Jump, Mouse0, Mouse1, Escape, Space), click=Button_text; # starts a comment.
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		public static RenderTexture screen = new RenderTexture();
		internal static int levelToLoad;
		internal static bool quit;
		static Action[] levels;
		static string lastGUI;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void Run(TextReader input, params Action[] scenes) {
			levels = scenes;
			Application.levelCount = scenes.Length;
			quit = false;
			lastGUI = "GUI: ";
			Time.time = 0;
			Time.timeScale = 1;
			Input.keys = new HashSet<string>();
			Load(0);
			string line;
			while (!quit && (line = input.ReadLine()) != null) {
				string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0)
					continue;
				HashSet<string> keys = new HashSet<string>();
				Input.axes.Clear();
				for (int i = 1; i < words.Length; i++) {
					string[] token = words[i].Replace('_', ' ').Split('=');
					if (token[0] == "click")
						GUI.click = token[1];
					else if (token.Length == 2)
						Input.axes[token[0]] = float.Parse(token[1], CultureInfo.InvariantCulture);
					else
						keys.Add(token[0]);
				}
				for (int frame = int.Parse(words[0]); frame > 0 && !quit; frame--) {
					Input.lastKeys = Input.keys;
					Input.keys = keys;
					Frame();
					GUI.click = null;
				}
			}
			foreach (GameObject o in objects)
				if (o.tag != "Untagged" && !o.transform.parent)
					Console.WriteLine(o.name + " (" + o.tag + ") at " + o.transform.position);
		}

		static void Load(int level) {
			levelToLoad = -1;
			objects.Clear();
			Application.loadedLevel = level;
			levels[level]();
		}

		// One frame of 0.02 s; objects created during it start on the next one.
		static void Frame() {
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			List<GameObject> scene = new List<GameObject>(objects);
			foreach (GameObject o in scene)
				foreach (Component c in o.components.ToArray())
					if (c is MonoBehaviour script && !script.started && script.enabled) {
						script.started = true;
						Call(c, "Start");
					}
			if (Time.timeScale > 0) {
				Send(scene, "FixedUpdate");
				Physics.Step(scene);
			}
			Send(scene, "Update");
			foreach (GameObject o in scene) {
				NavMeshAgent agent = o.GetComponent<NavMeshAgent>();
				if (agent && agent.enabled)
					agent.Step();
			}
			Send(scene, "LateUpdate");
			if (Camera.main)
				Send(Camera.main.gameObject, "OnRenderImage", new RenderTexture(), screen);
			GUI.texts.Clear();
			Send(scene, "OnGUI");
			string gui = "GUI: " + string.Join(" | ", GUI.texts);
			if (gui != lastGUI)
				Console.WriteLine(lastGUI = gui);
			Gizmos.wireSpheres.Clear();
			Send(scene, "OnDrawGizmos");
			if (levelToLoad >= 0)
				Load(levelToLoad);
		}

		static void Send(List<GameObject> scene, string message) {
			foreach (GameObject o in scene)
				foreach (Component c in o.components.ToArray())
					if (c is MonoBehaviour script && script.started && script.enabled)
						Call(c, message);
		}

		// To every script of the object, enabled or not.
		internal static void Send(GameObject o, string message, params object[] args) {
			foreach (Component c in o.components.ToArray())
				Call(c, message, args);
		}

		// Finds the message by name, private methods too.
		static void Call(Component c, string message, params object[] args) {
			if (!(c is MonoBehaviour) || c.destroyed || c.gameObject.destroyed)
				return;
			MethodInfo method;
			if (!methods.TryGetValue((c.GetType(), message), out method))
				methods[(c.GetType(), message)] = method = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke(c, args);
		}
	}
}
