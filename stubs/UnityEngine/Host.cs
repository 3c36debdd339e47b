// The stand-in's own class, not Unity's: what the Unity host does and what the program hosting the
// game (the example, the tests) controls. It keeps the world of GameObjects, runs each script's life
// (Awake and OnEnable, Start before the first Update, FixedUpdate, Update, Invoke, coroutines,
// LateUpdate, OnGUI, delayed Destroy), loads scenes through the SceneLoader hook, and holds the
// frame's input and what GUI recorded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Step runs a frame in Unity's order: Start for new scripts, fixed steps (FixedUpdate then
	/// Rigidbody.Integrate) while scaled time allows, Update, due Invoke calls, coroutines,
	/// LateUpdate, OnGUI, due destroys, the input snapshot that key-down checks compare with, and
	/// last a scene asked for by Application.LoadLevel. Scripts added while composing or on
	/// inactive objects wait in toAwake until LoadScene, activation or Clone wakes them.
	/// </summary>
	public static class Host
	{
		public class Drawn
		{
			public string kind;
			public Rect rect;
			public string text;
			public Texture texture;
			public string style;
			public Rect texCoords;
			public override string ToString() { return kind + " " + rect + (text != null ? " \"" + text + "\"" : string.Empty); }
		}

		// Called by Application.LoadLevel with the scene's name, after every object not kept by
		// DontDestroyOnLoad is gone: the host composes the scene there.
		public static Action<string> SceneLoader;

		// What GUI recorded in the last frame, and what Debug logged.
		public static readonly List<Drawn> Gui = new List<Drawn>();
		public static readonly List<string> Log = new List<string>();
		public static readonly List<string> OpenedUrls = new List<string>();
		public static bool QuitRequested;

		static readonly List<GameObject> world = new List<GameObject>();
		static readonly List<MonoBehaviour> toAwake = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, object> resources = new Dictionary<string, object>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();
		internal static bool mouse, mouseBefore;
		internal static Vector3 mousePosition;
		internal static string levelToLoad;
		static bool composing;
		static float fixedTime;

		// ---- the host's controls ----

		public static void SetScreen(int width, int height, float dpi) { Screen.width = width; Screen.height = height; Screen.dpi = dpi; }
		public static void SetLanguage(SystemLanguage language) { Application.systemLanguage = language; }
		public static void SetPlatform(RuntimePlatform platform) { Application.platform = platform; }
		public static void Key(KeyCode key, bool held) { if (held) keys.Add(key); else keys.Remove(key); }
		public static void Mouse(Vector2 screenPoint, bool held) { mousePosition = screenPoint; mouse = held; }

		// A press of a key or a click at a screen point (y up) during one frame, released after it.
		public static void PressKey(KeyCode key, float deltaTime = 1f / 60f) { Key(key, true); Step(deltaTime); Key(key, false); Step(deltaTime); }
		public static void Click(Vector2 screenPoint, float deltaTime = 1f / 60f) { Mouse(screenPoint, true); Step(deltaTime); Mouse(screenPoint, false); Step(deltaTime); }

		public static void Steps(int frames, float deltaTime = 1f / 60f) { for (int i = 0; i < frames; i++) Step(deltaTime); }
		public static void Run(float seconds, float deltaTime = 1f / 60f) { for (float t = 0f; t < seconds - 1e-4f; t += deltaTime) Step(deltaTime); }

		// Loads a scene now, as the program's first scene or a test's.
		public static void LoadScene(string scene)
		{
			levelToLoad = null;
			foreach (GameObject go in world.Where(g => g.transform.parent == null && !g.keepOnLoad && !g.isAsset).ToList()) DestroyNow(go);
			Application.loadedLevelName = scene;
			composing = true;
			try { SceneLoader?.Invoke(scene); }
			finally { composing = false; }
			List<MonoBehaviour> pending = toAwake.ToList();
			toAwake.Clear();
			foreach (MonoBehaviour mb in pending) if (!mb.destroyed && mb.gameObject.activeInHierarchy) Wake(mb);
			toAwake.AddRange(pending.Where(mb => !mb.awoken && !mb.destroyed));
		}

		// Clears the world and the stand-in's state (time, input, screen, prefs, resources, records).
		public static void Reset()
		{
			foreach (GameObject go in world) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			world.Clear(); toAwake.Clear(); toDestroy.Clear(); resources.Clear();
			Gui.Clear(); Log.Clear(); OpenedUrls.Clear(); QuitRequested = false;
			keys.Clear(); keysBefore.Clear(); mouse = mouseBefore = false; mousePosition = Vector3.zero;
			levelToLoad = null; composing = false; fixedTime = 0f; SceneLoader = null;
			Time.time = 0f; Time.deltaTime = 0f; Time.timeScale = 1f;
			Screen.width = 800; Screen.height = 480; Screen.dpi = 160f; Screen.sleepTimeout = 0;
			Application.Reset();
			AudioListener.pause = false;
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
			GUI.Reset();
			EventSystems.EventSystem.current = null;
			Random.rng = new System.Random(1);
			PlayerPrefs.DeleteAll();
			PlayerPrefs.Save();
		}

		// One frame of the given length.
		public static void Step(float deltaTime = 1f / 60f)
		{
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;

			foreach (MonoBehaviour mb in Running()) StartIfNeeded(mb);

			float frameDelta = Time.deltaTime;
			fixedTime += frameDelta;
			while (fixedTime >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
			{
				fixedTime -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (MonoBehaviour mb in Running()) mb.Message("FixedUpdate");
				foreach (Rigidbody body in LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>()).ToList())
					body.Integrate(Time.fixedDeltaTime);
			}
			Time.deltaTime = frameDelta;

			foreach (MonoBehaviour mb in Running()) { StartIfNeeded(mb); if (Alive(mb)) mb.Message("Update"); }

			foreach (MonoBehaviour mb in LiveObjects().SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList())
			{
				foreach (KeyValuePair<string, float> due in mb.invokes.Where(i => i.Value <= Time.time + 1e-5f).ToList())
				{
					mb.invokes.Remove(due);
					if (!mb.destroyed) mb.Message(due.Key);
				}
			}

			// Running leaves out disabled scripts, so their coroutines pause here, while Unity
			// keeps running a coroutine after its script is disabled and stops it only when the
			// object is deactivated or destroyed.
			foreach (MonoBehaviour mb in Running())
				foreach (Coroutine co in mb.coroutines.ToList()) if (mb.coroutines.Contains(co) && Ready(co.waitingOn)) Resume(co);

			foreach (MonoBehaviour mb in Running()) mb.Message("LateUpdate");

			Gui.Clear();
			GUI.BeginFrame();
			// OnGUI is sent once a frame here; Unity calls it once per GUI event, at least for
			// layout and repaint.
			foreach (MonoBehaviour mb in Running()) mb.Message("OnGUI");

			foreach (KeyValuePair<Object, float> d in toDestroy.Where(d => d.Value <= Time.time + 1e-5f).ToList())
			{
				toDestroy.Remove(d);
				DestroyNow(d.Key);
			}

			keysBefore.Clear();
			keysBefore.UnionWith(keys);
			mouseBefore = mouse;

			if (levelToLoad != null) LoadScene(levelToLoad);
		}

		// ---- the life cycle ----

		internal static IEnumerable<GameObject> LiveObjects() { return world.Where(g => !g.destroyed && !g.isAsset); }

		static bool Alive(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> Running()
		{
			return LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(mb => mb.enabled && mb.awoken).ToList();
		}

		static void StartIfNeeded(MonoBehaviour mb)
		{
			if (mb.started || !Alive(mb)) return;
			mb.started = true;
			mb.Message("Start");
		}

		internal static void Register(GameObject go) { world.Add(go); }

		internal static void Added(MonoBehaviour mb)
		{
			if (mb.gameObject.isAsset) return;
			if (composing || !mb.gameObject.activeInHierarchy) toAwake.Add(mb);
			else Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (mb.awoken) return;
			mb.awoken = true;
			mb.Message("Awake");
			if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) mb.Message("OnEnable");
		}

		internal static void ActiveChanged(GameObject go, bool active)
		{
			if (composing) return;
			foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true).ToList())
			{
				if (mb.destroyed || mb.gameObject.activeInHierarchy != active) continue;
				if (active)
				{
					if (!mb.awoken) { toAwake.Remove(mb); Wake(mb); }
					else if (mb.enabled) mb.Message("OnEnable");
				}
				else if (mb.awoken)
				{
					mb.coroutines.Clear();
					if (mb.enabled) mb.Message("OnDisable");
				}
			}
		}

		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == argCount);
				if (m != null) return m;
			}
			return null;
		}

		internal static void Resume(Coroutine co)
		{
			try
			{
				if (co.routine.MoveNext()) co.waitingOn = co.routine.Current;
				else co.owner.coroutines.Remove(co);
			}
			catch
			{
				co.owner.coroutines.Remove(co);
				throw;
			}
		}

		/// <summary>
		/// Only WWW and AsyncOperation make a coroutine wait; any other yielded value, including
		/// WaitForSeconds, resumes it on the next frame, unlike Unity, which waits out the seconds.
		/// </summary>
		static bool Ready(object waitingOn)
		{
			if (waitingOn is WWW www) return www.isDone;
			if (waitingOn is AsyncOperation op) return op.isDone;
			return true;
		}

		// ---- Destroy and Instantiate ----

		internal static void ScheduleDestroy(Object obj, float delay) { toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is Component c)
			{
				if (c is MonoBehaviour mb && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy) mb.Message("OnDisable");
				if (c is MonoBehaviour mb2 && mb2.awoken) mb2.Message("OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject go = (GameObject)obj;
			foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			{
				if (mb.awoken && mb.enabled && go.activeInHierarchy) mb.Message("OnDisable");
				if (mb.awoken) mb.Message("OnDestroy");
			}
			go.destroyed = true;
			foreach (Component comp in go.components) comp.destroyed = true;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			world.Remove(go);
		}

		// A deep copy of a GameObject and its children (or of a component's object, returning the
		// copy's component). References inside the copied hierarchy point at the copies.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			bool wasComposing = composing;
			composing = true;
			GameObject copy = CopyTree(source, null, map);
			composing = wasComposing;
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
				if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
			copy.transform.localPosition = position ?? source.transform.position;
			copy.transform.localRotation = rotation ?? source.transform.rotation;
			copy.name = source.name + "(Clone)";
			if (!composing)
			{
				foreach (MonoBehaviour mb in copy.GetComponentsInChildren<MonoBehaviour>(true))
					if (mb.gameObject.activeInHierarchy) { toAwake.Remove(mb); Wake(mb); }
			}
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { layer = source.layer, tag = source.tag };
			copy.activeSelfValue = source.activeSelfValue;
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null) copy.transform.SetParent(parent, false);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			((RectTransform)copy.transform).sizeDelta = ((RectTransform)source.transform).sizeDelta;
			foreach (Component c in source.components.Skip(1))
			{
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(cc);
				map[c] = cc;
				if (cc is MonoBehaviour mb) toAwake.Add(mb);
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		// Unity copies serialized fields: public ones and [SerializeField] ones of scripts, and the
		// whole state of its own components.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
			bool own = from.GetType().Namespace != null && from.GetType().Namespace.StartsWith("UnityEngine");
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Unlike Unity, which copies only types it can serialize, any public or
					// [SerializeField] field is copied here, so a public Dictionary or other
					// unserialized object ends up shared by the original and the copy.
					if (f.IsInitOnly || !(own || f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}

		// ---- Resources ----

		internal static object Resource(string path, Func<object> load)
		{
			if (!resources.TryGetValue(path, out object asset)) resources[path] = asset = load();
			return asset;
		}

		internal static GameObject Template(string name, IEnumerable<string> componentTypes)
		{
			GameObject go = new GameObject(name) { isAsset = true };
			foreach (string typeName in componentTypes)
			{
				if (typeName.StartsWith("layer ")) { go.layer = int.Parse(typeName.Substring(6)); continue; }
				Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null)
					?? typeof(Host).Assembly.GetType("UnityEngine." + typeName);
				if (type == null) throw new Exception("Resources: no component type " + typeName + " in prefab " + name);
				go.AddComponent(type);
			}
			return go;
		}

		internal static IEnumerable<GameObject> AllObjects() { return world.Where(g => !g.destroyed); }
	}
}
