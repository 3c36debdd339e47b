// Stand-in for Unity's engine services: Time, Screen, Application (scene loading through
// Host.SceneLoader), Input (set by Host), PlayerPrefs (kept in memory, saved to a file in the
// program's folder), Debug (standard output), Resources (files under Resources/ beside the program),
// QualitySettings, AudioListener, WWW (sent only where UNITY_WWW_HOST points), AsyncOperation and
// the Java bridge, which throws off a phone as Unity's does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
	public enum SystemLanguage { Arabic = 1, Chinese = 6, English = 10, French = 14, German = 15, Indonesian = 20, Italian = 21, Japanese = 22, Korean = 23, Polish = 27, Portuguese = 28, Russian = 30, Spanish = 34, Thai = 36, Turkish = 37, Ukrainian = 38, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }
	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }
	public enum AnisotropicFiltering { Disable, Enable, ForceEnable }
	public enum KeyCode { None = 0, Escape = 27, A = 97, D = 100, E = 101, N = 110, P = 112, S = 115, X = 120 }

	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
	}

	public static class Screen
	{
		/// <summary>
		/// Screen size and dpi are fixed numbers in this stub, unlike Unity, which reports the
		/// device's own.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
		public static float dpi = 160f;
		public static int sleepTimeout;
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static int targetFrameRate = -1;
		public static ThreadPriority backgroundLoadingPriority = ThreadPriority.Normal;
		public static string loadedLevelName = string.Empty;

		internal static void Reset()
		{
			platform = RuntimePlatform.LinuxPlayer;
			systemLanguage = SystemLanguage.English;
			targetFrameRate = -1;
			backgroundLoadingPriority = ThreadPriority.Normal;
			loadedLevelName = string.Empty;
		}

		// The scene loads at the end of the frame, as in Unity.
		public static void LoadLevel(string name) { Host.levelToLoad = name; }

		public static AsyncOperation LoadLevelAsync(string name) { return new AsyncOperation(name); }

		/// <summary>
		/// This stub only logs the address and records it in Host.OpenedUrls, unlike Unity, which
		/// hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); Host.OpenedUrls.Add(url); }
		public static void Quit() { Debug.Log("Application.Quit"); Host.QuitRequested = true; }
	}

	public class AsyncOperation
	{
		readonly string scene;
		bool allow = true;
		internal AsyncOperation(string scene) { this.scene = scene; }

		// Loading is held at 0.9 while activation is not allowed, as in Unity.
		public float progress { get { return isDone ? 1f : 0.9f; } }
		public bool isDone { get; private set; }
		public bool allowSceneActivation
		{
			get { return allow; }
			set
			{
				allow = value;
				if (value && !isDone) { isDone = true; Application.LoadLevel(scene); }
			}
		}
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Host.keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return Host.keys.Contains(key) && !Host.keysBefore.Contains(key); }
		/// <summary>
		/// Only button 0 is followed here, so any other button gives false, unlike Unity, which
		/// also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && Host.mouse && !Host.mouseBefore; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !Host.mouse && Host.mouseBefore; }
		public static Vector3 mousePosition { get { return Host.mousePosition; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Write("Error: " + message); }
		static void Write(string line) { Host.Log.Add(line); Console.WriteLine(line); }
	}

	public static class PlayerPrefs
	{
		static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, object> prefs = Read();

		static Dictionary<string, object> Read()
		{
			Dictionary<string, object> read = new Dictionary<string, object>();
			if (!File.Exists(file)) return read;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Uri.UnescapeDataString(p[1]), value = Uri.UnescapeDataString(p[2]);
				read[key] = p[0] == "i" ? int.Parse(value, CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(value, CultureInfo.InvariantCulture) : (object)value;
			}
			return read;
		}

		public static void Save()
		{
			File.WriteAllLines(file, prefs.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(p.Key) + "\t"
				+ Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
		}

		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteAll() { prefs.Clear(); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue) { return prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
	}

	public static class Resources
	{
		// A file under Resources/: .prefab (component type names, one a line, and "layer N"), .guiskin (custom
		// style names), .png (a blank texture) or any other file as a TextAsset. Missing: null.
		public static Object Load(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
			string name = Path.GetFileName(path);
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*").OrderBy(f => f).FirstOrDefault() : null;
			if (file == null) return null;
			return (Object)Host.Resource(path, () =>
			{
				string[] lines = File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
				switch (Path.GetExtension(file))
				{
					case ".prefab": return Host.Template(name, lines);
					case ".guiskin": return new GUISkin(lines) { name = name };
					case ".png": return new Texture2D(1, 1) { name = name };
					default: return new TextAsset(File.ReadAllText(file)) { name = name };
				}
			});
		}
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset = Load(path);
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		// Every GameObject, inactive ones and loaded prefabs included.
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			// Whatever type is asked for, this stub fills the array with every GameObject, unlike
			// Unity, which returns the loaded objects of that type.
			List<GameObject> all = Host.AllObjects().ToList();
			Object[] result = (Object[])Array.CreateInstance(type, all.Count);
			for (int i = 0; i < all.Count; i++) result[i] = all[i];
			return result;
		}
	}

	public static class QualitySettings
	{
		public static AnisotropicFiltering anisotropicFiltering;
		/// <summary>
		/// The body is empty, so the level never changes, unlike Unity, which switches to the
		/// quality level at that index.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { }
	}

	public class AudioListener : Behaviour
	{
		public static bool pause;
	}

	// A GET sent to the host and port that UNITY_WWW_HOST gives (host:port), with the original path;
	// with no setting no request is made and it ends at once with an error.
	public class WWW : IDisposable
	{
		Task<string> request;
		string failure;

		public WWW(string url)
		{
			string target = Environment.GetEnvironmentVariable("UNITY_WWW_HOST");
			if (string.IsNullOrEmpty(target)) { failure = "no network: UNITY_WWW_HOST is not set"; return; }
			Uri uri = new Uri(url);
			request = new HttpClient().GetStringAsync("http://" + target + uri.PathAndQuery);
		}

		public bool isDone { get { return request == null || request.IsCompleted; } }
		public string error
		{
			get
			{
				if (request != null && request.IsFaulted) return request.Exception.GetBaseException().Message;
				return failure;
			}
		}
		public string text { get { return request != null && request.IsCompletedSuccessfully ? request.Result : string.Empty; } }
		public void Dispose() { }
	}

	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { throw NoJava(className); }
		internal static Exception NoJava(string className) { return new Exception("AndroidJavaClass " + className + ": JNI is only available on an Android device"); }
		public void Call(string methodName, params object[] args) { throw NoJava(methodName); }
		public T GetStatic<T>(string fieldName) { throw NoJava(fieldName); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
