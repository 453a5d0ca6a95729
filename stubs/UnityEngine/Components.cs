// Stand-in for Unity (UnityEngine): navigation, animation, camera, input, GUI and rendering, plain, written from what the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	// Walks straight to its destination at its speed, facing where it goes.
	public class NavMeshAgent : Behaviour {
		public Vector3 destination;
		public float speed = 3.5f;
		bool stopped;

		public float remainingDistance { get { return (destination - transform.position).magnitude; } }

		public void SetDestination(Vector3 target) { destination = target; }
		public void Stop() { stopped = true; }
		public void Resume() { stopped = false; }

		internal void Step() {
			if (stopped)
				return;
			Vector3 way = destination - transform.position;
			transform.LookAt(new Vector3(destination.x, transform.position.y, destination.z));
			transform.position += way.magnitude <= speed * Time.deltaTime ? way : way.normalized * (speed * Time.deltaTime);
		}
	}

	// Keeps its parameters; the clip playing is the one mapped to the first true bool of clips.
	public class Animator : Behaviour {
		public Dictionary<string, string> clips = new Dictionary<string, string>();
		public Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }

		/// <summary>
		/// The layerIndex argument is ignored here; Unity answers for that layer of the state
		/// machine.
		/// </summary>
		public AnimationInfo[] GetCurrentAnimationClipState(int layerIndex) {
			foreach (KeyValuePair<string, string> clip in clips)
				if (parameters.ContainsKey(clip.Key) && (bool)parameters[clip.Key]) {
					AnimationInfo info;
					info.clip = new AnimationClip();
					info.clip.name = clip.Value;
					return new AnimationInfo[] { info };
				}
			return new AnimationInfo[0];
		}
	}

	public struct AnimationInfo {
		public AnimationClip clip;
	}

	public class AnimationClip : Object { }

	// A 60 degree vertical view on the screen.
	public class Camera : Behaviour {
		static float tanHalfView = (float)Math.Tan(Math.PI / 6);

		public static Camera main {
			get {
				GameObject o = GameObject.FindGameObjectWithTag("MainCamera");
				return o ? o.GetComponent<Camera>() : null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float k = Screen.height / 2 / (p.z * tanHalfView);
			return new Vector3(Screen.width / 2 + p.x * k, Screen.height / 2 + p.y * k, p.z);
		}

		public Ray ScreenPointToRay(Vector3 position) {
			float k = tanHalfView / (Screen.height / 2);
			return new Ray(transform.position, transform.rotation * new Vector3((position.x - Screen.width / 2) * k, (position.y - Screen.height / 2) * k, 1));
		}
	}

	public enum KeyCode { Space, Escape }

	// Each frame's state comes from the input line that the engine reads.
	public static class Input {
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static HashSet<string> keys = new HashSet<string>(), lastKeys = keys;

		public static float GetAxis(string axisName) {
			float value;
			// An unknown axis name gives 0 in this stub, whereas Unity throws an ArgumentException
			// for an axis not set up in its input settings.
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}

		public static bool GetButton(string buttonName) { return keys.Contains(buttonName); }
		public static bool GetKeyDown(KeyCode key) { return Edge(key.ToString(), keys, lastKeys); }
		public static bool GetMouseButtonDown(int button) { return Edge("Mouse" + button, keys, lastKeys); }
		public static bool GetMouseButtonUp(int button) { return Edge("Mouse" + button, lastKeys, keys); }

		static bool Edge(string name, HashSet<string> now, HashSet<string> before) { return now.Contains(name) && !before.Contains(name); }
	}

	// Collects each frame's texts; a button is true on the frame that the input clicks it.
	public static class GUI {
		public static GUISkin skin = new GUISkin();
		internal static List<string> texts = new List<string>();
		internal static string click;

		public static void Label(Rect position, string text) { Box(position, text); }
		public static void Label(Rect position, string text, GUIStyle style) { Box(position, text); }

		public static void Box(Rect position, string text) {
			if (text != string.Empty)
				texts.Add(text);
		}

		public static bool Button(Rect position, string text) {
			texts.Add("[" + text + "]");
			return text == click;
		}
	}

	public class GUISkin {
		/// <summary>
		/// Every name gives a new default style here; Unity returns the skin's own style of that
		/// name.
		/// </summary>
		public GUIStyle GetStyle(string styleName) { return new GUIStyle(); }
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState();

		public GUIStyle() { }
		/// <summary>
		/// The copy ignores other and starts as a default style; Unity copies the other style's
		/// settings.
		/// </summary>
		public GUIStyle(GUIStyle other) { }
	}

	public class GUIStyleState {
		public Color textColor;
	}

	public class Shader : Object {
		/// <summary>
		/// Any name gives a new Shader here; Unity returns null when it finds no shader by that
		/// name.
		/// </summary>
		public static Shader Find(string name) {
			Shader shader = new Shader();
			shader.name = name;
			return shader;
		}
	}

	// Stores its properties; nothing is drawn.
	public class Material : Object {
		public Shader shader;
		public Dictionary<string, object> properties = new Dictionary<string, object>();

		public Material(Shader shader) { this.shader = shader; }

		public void SetTexture(string propertyName, Texture texture) { properties[propertyName] = texture; }
		public void SetFloat(string propertyName, float value) { properties[propertyName] = value; }
		public void SetColor(string propertyName, Color color) { properties[propertyName] = color; }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class RenderTexture : Texture {
		public Material material;
	}

	public static class Graphics {
		// The destination keeps the material it was blitted with.
		public static void Blit(Texture source, RenderTexture dest, Material mat) { dest.material = mat; }
	}

	public class Renderer : Behaviour {
		Material rendererMaterial;

		public Material material {
			get { return rendererMaterial ?? (rendererMaterial = new Material(Shader.Find("Diffuse"))); }
			set { rendererMaterial = value; }
		}
	}

	// Stores its points.
	public class LineRenderer : Renderer {
		public Vector3[] positions = new Vector3[0];

		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		/// <summary>
		/// Colors and widths are dropped in this stub; Unity's line keeps them and draws with them.
		/// </summary>
		public void SetColors(Color start, Color end) { }
		public void SetWidth(float start, float end) { }
	}

	// Keeps what each frame drew.
	public static class Gizmos {
		public static Color color;
		public static List<(Color, Vector3, float)> wireSpheres = new List<(Color, Vector3, float)>();

		public static void DrawWireSphere(Vector3 center, float radius) { wireSpheres.Add((color, center, radius)); }
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}

	public class ExecuteInEditMode : Attribute { }
}
