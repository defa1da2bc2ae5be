// Stand-in for the Unity engine (the host, not rebuilt here): the player loop, time, input, screen,
// scenes, preferences and the log, with only the members that src/ and the example call.
namespace UnityEngine {

	/// <summary>
	/// Not part of the engine's API: the host's handle on it. The host registers the scenes, sets the
	/// input and the screen, steps the frames and reads what was printed and drawn.
	/// </summary>
	public static class Engine {
		public static float frameTime = 0.02f;
		public static Dictionary<int, Action> levels = new();
		public static List<GameObject> scene = new();
		public static HashSet<KeyCode> held = new();
		public static List<Vector2> touches = new();
		/// <summary>This frame's click, in GUI coordinates (y down).</summary>
		public static Vector2? click;
		/// <summary>The GUI calls of the last frame.</summary>
		public static List<GuiCall> screen = new();
		public static List<string> output = new();
		internal static HashSet<KeyCode> heldBefore = new();
		internal static bool clickUsed;
		internal static int nextLevel = -1;
		static double time;
		static List<(double due, MonoBehaviour owner, Action act)> timers = new();

		public static void Print(string line) => output.Add(line);

		internal static void After(float seconds, MonoBehaviour owner, Action act) => timers.Add((time + seconds, owner, act));

		/// <summary>Replaces the scene by the one registered for that build index.</summary>
		public static void Load(int level) {
			if (!levels.ContainsKey(level)) {
				Debug.LogError("Level " + level + " couldn't be loaded because it is not in the build");
				return;
			}
			scene.Clear();
			timers.Clear();
			Application.loadedLevel = level;
			Print("load level " + level);
			levels[level]();
		}

		/// <summary>One frame: Start, Update, the timers that are due, OnGUI, then a level load that was asked for.</summary>
		public static void Frame() {
			time += Time.deltaTime;
			var behaviours = scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (var behaviour in behaviours)
				if (!behaviour.started && behaviour.isActiveAndEnabled) {
					behaviour.started = true;
					behaviour.Send("Start");
				}
			Call(behaviours, "Update");
			foreach (var timer in timers.Where(t => t.due <= time).OrderBy(t => t.due).ToList()) {
				timers.Remove(timer);
				if (timer.owner == null || scene.Contains(timer.owner.gameObject))
					timer.act();
			}
			screen.Clear();
			clickUsed = false;
			Call(behaviours, "OnGUI");
			heldBefore = new(held);
			click = null;
			if (nextLevel >= 0) {
				Load(nextLevel);
				nextLevel = -1;
			}
		}

		static void Call(List<MonoBehaviour> behaviours, string message) {
			foreach (var behaviour in behaviours)
				if (behaviour.started && behaviour.isActiveAndEnabled)
					behaviour.Send(message);
		}
	}

	public record GuiCall(string kind, Rect rect, string text, string style);

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime => Engine.frameTime * timeScale;
	}

	public enum RuntimePlatform { WindowsEditor, Android }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static int loadedLevel;

		/// <summary>The scene is replaced after this frame.</summary>
		public static void LoadLevel(int index) => Engine.nextLevel = index;
	}

	public static class Screen {
		public static int width = 1280, height = 800;
	}

	public enum KeyCode { B, C, Space, V, X, Escape }

	public struct Touch {
		/// <summary>In screen coordinates (y up).</summary>
		public Vector2 position;
	}

	public static class Input {
		public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => GetKey(key) && !Engine.heldBefore.Contains(key);
		public static bool anyKeyDown => Engine.held.Any(key => GetKeyDown(key)) || Engine.click != null;
		public static int touchCount => Engine.touches.Count;
		public static Touch GetTouch(int index) => new Touch { position = Engine.touches[index] };
	}

	/// <summary>Keeps its keys and values for the run.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> values = new();
		public static int GetInt(string key) => values.GetValueOrDefault(key) is int value ? value : 0;
		public static string GetString(string key) => values.GetValueOrDefault(key) as string ?? "";
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value;
		public static void Save() { }
	}

	public struct Color {
		public float r, g, b, a;
		public static Color red => new Color { r = 1, a = 1 };
		public static Color green => new Color { g = 1, a = 1 };
	}

	public static class Debug {
		public static void Log(object message) => Engine.Print("log: " + message);
		public static void LogError(object message) => Engine.Print("error: " + message);
		// Lines in the scene view: nothing draws here.
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public enum AndroidActivityIndicatorStyle { Large }

	public static class Handheld {
		static AndroidActivityIndicatorStyle style;
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) => Handheld.style = style;
		public static void StartActivityIndicator() => Engine.Print("activity indicator: " + style);
	}
}
