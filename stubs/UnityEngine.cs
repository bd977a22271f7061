// Stand-in for the Unity engine, which nothing serves here: only the members that the scripts in src/
// call, and PlayerLoop, the engine's frame loop that the example player drives. Nothing is drawn or
// opened: GUI keeps what each frame drew, so the player can print the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object { public string name; }
	public class Texture : Object {}
	public class Texture2D : Texture {}
	public class GameObject : Object {}
	public class Collision { public GameObject gameObject; }
	public class GUIText { public string text; }
	public class Transform { public Vector3 position; }
	public struct Vector3 { public float y; }
	public enum KeyCode { Escape }
	public enum AndroidActivityIndicatorStyle { Large }

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public class GUIStyleState { public Color textColor; }
	public class GUIStyle { public GUIStyleState normal = new GUIStyleState(); public bool richText; }
	public class GUISkin { public GUIStyle button; public GUIStyle[] customStyles; }

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Object {
		internal bool started;
		readonly List<(IEnumerator routine, double resumeAt, int frame)> routines = new();

		public static void print(object message) { Debug.Log(message); }

		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext())
				routines.Add((routine, PlayerLoop.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), PlayerLoop.frame));
		}

		// A routine waits for at least the next frame; frame times add up in floating point, hence the margin.
		internal void ResumeCoroutines() {
			foreach (var r in routines.ToArray())
				if (r.frame < PlayerLoop.frame && PlayerLoop.time + 1e-4 >= r.resumeAt) {
					routines.Remove(r);
					StartCoroutine(r.routine);
				}
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
	}

	// Scripts are made on the loading thread, where the engine refuses screen reads (constructors, field initializers).
	public static class Screen {
		static int w, h;
		public static int width { get { return Read(w); } set { w = value; } }
		public static int height { get { return Read(h); } set { h = value; } }
		static int Read(int size) {
			if (PlayerLoop.loading) throw new InvalidOperationException("Screen can only be read on the main thread, in Awake, Start or later");
			return size;
		}
	}

	public static class Input {
		public static bool GetKeyDown(KeyCode key) { return PlayerLoop.keysDown.Contains(key); }
	}

	public static class Resources {
		// The art is missing: each load is a blank texture named after its path.
		public static Object Load(string path, Type type) { return new Texture { name = path }; }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		internal static readonly Dictionary<string, object> values = new();

		public static int GetInt(string key) { return values.GetValueOrDefault(key) is int value ? value : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { return values.GetValueOrDefault(key) as string ?? ""; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void Save() {}
	}

	public static class Application {
		public static int loadedLevel;
		internal static int levelToLoad = -1;

		public static void LoadLevel(int index) { Console.WriteLine("LoadLevel " + index); levelToLoad = index; }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		public static void Quit() { Console.WriteLine("Quit"); PlayerLoop.quit = true; }
	}

	public static class Handheld {
		static AndroidActivityIndicatorStyle indicatorStyle;

		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { indicatorStyle = style; }
		public static void StartActivityIndicator() { Console.WriteLine("activity indicator started (" + indicatorStyle + ")"); }
	}

	public static class GUI {
		public static GUISkin skin = new GUISkin();
		static float groupX, groupY;

		static Rect Draw(string kind, string content, Rect position) {
			var onScreen = new Rect(groupX + position.x, groupY + position.y, position.width, position.height);
			PlayerLoop.screen.Add((kind, content, onScreen));
			return onScreen;
		}
		static string Name(Texture image) { return image == null ? "none" : image.name; }

		public static void Label(Rect position, string text, GUIStyle style) { Draw("label", text, position); }
		public static void DrawTexture(Rect position, Texture image) { Draw("texture", Name(image), position); }
		public static void Box(Rect position, Texture image) { Draw("box", Name(image), position); }
		public static void BeginGroup(Rect position) { groupX = position.x; groupY = position.y; }
		public static void EndGroup() { groupX = groupY = 0; }
		public static bool Button(Rect position, Texture image) { return Button(position, Name(image)); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Button(position, Name(image)); }

		// The frame's click goes to the first button under it.
		public static bool Button(Rect position, string text) {
			var r = Draw("button", text, position);
			if (PlayerLoop.click is not var (x, y) || x < r.x || y < r.y || x > r.x + r.width || y > r.y + r.height) return false;
			PlayerLoop.click = null;
			return true;
		}
	}

	// The engine's frame loop, as the Unity player runs it.
	public static class PlayerLoop {
		static MonoBehaviour[] scripts;
		public static readonly List<(string kind, string content, Rect rect)> screen = new();
		public static (float x, float y)? click;
		public static readonly HashSet<KeyCode> keysDown = new();
		public static bool quit;
		internal static double time;
		internal static int frame;
		internal static bool loading;
		static Func<int, MonoBehaviour[]> buildLevel;

		// A new run: empty PlayerPrefs, time running, level 0 built.
		public static void Start(Func<int, MonoBehaviour[]> levels) {
			buildLevel = levels;
			PlayerPrefs.values.Clear();
			Time.timeScale = 1;
			quit = false;
			Application.levelToLoad = -1;
			Load(0);
		}

		static void Load(int level) {
			loading = true;
			try { scripts = buildLevel(Application.loadedLevel = level); } finally { loading = false; }
		}

		// Start, Update, coroutines, OnGUI; then the level load asked for, if any. True when a level was loaded.
		public static bool Frame(float frameTime) {
			frame++;
			Time.deltaTime = frameTime * Time.timeScale;
			time += Time.deltaTime;
			foreach (var s in scripts)
				if (!s.started) { s.started = true; Call(s, "Start"); }
			foreach (var s in scripts) Call(s, "Update");
			foreach (var s in scripts) s.ResumeCoroutines();
			screen.Clear();
			foreach (var s in scripts) Call(s, "OnGUI");
			click = null;
			keysDown.Clear();
			if (Application.levelToLoad < 0) return false;
			Load(Application.levelToLoad);
			Application.levelToLoad = -1;
			return true;
		}

		// A message to the level's scripts, by method name, as SendMessage and the native plugins send it.
		public static void Send(string message, params object[] args) {
			foreach (var s in scripts) Call(s, message, args);
		}

		static void Call(MonoBehaviour script, string method, params object[] args) {
			script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}
