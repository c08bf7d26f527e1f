// Stand-in for the Unity player loop: the host's frame (Host), Time, Application, SceneManager and Screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		internal class Inv { internal MonoBehaviour o; internal string m; internal double due; internal float rate; }
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(Object o, double due)> pendingDestroy = new List<(Object, double)>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Inv> invokes = new List<Inv>();
		internal static double time, sinceLoad;
		internal static int frame;
		internal static bool inEof;
		internal static string pendingScene;
		internal static event Action Resetting, LateUpdated, FrameEnded;

		public static void Step(float deltaTime) {
			frame++;
			Time.deltaTime = deltaTime * Time.timeScale;
			time += Time.deltaTime;
			sinceLoad += Time.deltaTime;
			if (pendingScene != null) {
				var s = pendingScene;
				pendingScene = null;
				foreach (var g in objects.ToArray()) if (g.tr.parent_ == null && !g.keep) g.Kill();
				Application.loadedLevelName = s;
				Application.Index(s);
				sinceLoad = 0;
			}
			Each(null);
			// FixedUpdate runs once per step with the frame's delta, while Unity runs it at a
			// fixed timestep, zero or several times per frame.
			if (Time.deltaTime > 0) Each("FixedUpdate");
			Each("Update");
			foreach (var c in routines.ToArray())
				if (!c.done && !c.eof && c.wait == null && c.frame <= frame && time + 1e-5 >= c.until) c.Advance();
			foreach (var i in invokes.ToArray()) {
				if (!invokes.Contains(i) || time + 1e-5 < i.due) continue;
				if (i.o.destroyed) { invokes.Remove(i); continue; }
				if (i.rate > 0) i.due += i.rate; else invokes.Remove(i);
				if (Pick(i.o.GetType(), i.m, null).m == null) Debug.LogError("Trying to Invoke method: " + i.o.GetType().Name + "." + i.m + " couldn't be called.");
				else Call(i.o, i.m);
			}
			Each("LateUpdate");
			LateUpdated?.Invoke();
			inEof = true;
			try {
				foreach (var c in routines.ToArray()) if (!c.done && c.eof && c.frame <= frame) c.Advance();
			} finally { inEof = false; }
			routines.RemoveAll(c => c.done);
			foreach (var p in pendingDestroy.ToArray())
				if (time + 1e-5 >= p.due) { pendingDestroy.Remove(p); Object.DestroyImmediate(p.o); }
			FrameEnded?.Invoke();
		}

		public static void Run(float seconds, float deltaTime = 0.02f) {
			for (double t = 0; t < seconds - 1e-5; t += deltaTime) Step(deltaTime);
		}

		public static void Reset() {
			pendingScene = null;
			for (int k = 0; k < 5 && objects.Count > 0; k++) foreach (var g in objects.ToArray()) g.Kill();
			foreach (var g in objects) g.destroyed = true;
			objects.Clear(); pendingDestroy.Clear(); routines.Clear(); invokes.Clear();
			PlayerPrefs.d.Clear();
			time = sinceLoad = 0; frame = 0;
			Time.deltaTime = 0; Time.timeScale = 1;
			Application.loadedLevelName = "";
			Application.levels.Clear();
			Application.platform = RuntimePlatform.WindowsEditor;
			Screen.width = 800; Screen.height = 600;
			Resetting?.Invoke();
		}

		static void Each(string message) {
			foreach (var g in objects.ToArray()) {
				if (!g.activeInHierarchy) continue;
				foreach (var c in g.comps.ToArray()) {
					if (!c.live || c.destroyed) continue;
					if (!c.started) {
						c.started = true;
						if (Call(c, "Start") is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
					}
					if (message != null && c.live && !c.destroyed) Call(c, message);
				}
			}
		}

		internal static IEnumerable<Component> ActiveComponents() {
			foreach (var g in objects.ToArray())
				if (g.activeInHierarchy) foreach (var c in g.comps.ToArray()) if (!c.destroyed) yield return c;
		}

		internal static void Activate(Component c) {
			if (c.destroyed) return;
			if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
			if (c.On && !c.destroyed && c.go.activeInHierarchy) Enable(c);
		}
		internal static void Enable(Component c) {
			if (c.live) return;
			c.live = true;
			Call(c, "OnEnable");
		}
		internal static void Disable(Component c) {
			if (!c.live) return;
			c.live = false;
			Call(c, "OnDisable");
		}
		internal static void StopRoutines(Component c) {
			foreach (var r in routines) if (r.owner == (object)c) r.done = true;
		}

		static readonly Dictionary<(Type, string), (MethodInfo m, Type p)[]> methods = new Dictionary<(Type, string), (MethodInfo, Type)[]>();
		internal static (MethodInfo m, object[] args) Pick(Type type, string name, object arg) {
			if (!methods.TryGetValue((type, name), out var ms)) {
				var l = new List<(MethodInfo m, Type p)>();
				for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						var ps = m.GetParameters();
						if (m.Name == name && !m.IsGenericMethodDefinition && ps.Length <= 1) l.Add((m, ps.Length == 1 ? ps[0].ParameterType : null));
					}
				methods[(type, name)] = ms = l.OrderBy(x => x.p != null).ToArray();
			}
			MethodInfo zero = null;
			foreach (var (m, pt) in ms) {
				if (pt == null) { if (arg == null) return (m, null); zero ??= m; }
				else if (arg == null) break;
				else if (pt.IsInstanceOfType(arg)) return (m, new[] { arg });
				else if (pt.IsPrimitive && arg is IConvertible) return (m, new[] { Convert.ChangeType(arg, pt) });
			}
			return (zero, null);
		}

		internal static object Call(Component c, string name, object arg = null) {
			var (m, args) = Pick(c.GetType(), name, arg);
			return m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time => (float)Host.time;
		public static float timeSinceLevelLoad => (float)Host.sinceLoad;
		public static float timeScale { get; set; } = 1;
	}

	public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android }

	public static class Application {
		internal static readonly List<string> levels = new List<string>();
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;
		/// <summary>
		/// OpenURL and Quit only print a line; Unity opens the address and, in a built player,
		/// quits.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL: " + url);
		public static void Quit() => Console.WriteLine("Application.Quit");
		public static void LoadLevel(string name) => Host.pendingScene = name;
		/// <summary>
		/// An index outside the known list queues an empty scene name, which unloads every root
		/// object not kept; Unity logs an error and loads nothing.
		/// </summary>
		public static void LoadLevel(int index) => Host.pendingScene = index >= 0 && index < levels.Count ? levels[index] : "";
		public static int loadedLevel => Index(loadedLevelName);
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>
		/// Unknown names are appended, so a scene's index is the order in which it was first loaded
		/// or asked for, not a build-settings index as in Unity.
		/// </summary>
		internal static int Index(string name) {
			if (!levels.Contains(name)) levels.Add(name);
			return levels.IndexOf(name);
		}
	}

	public static class Screen {
		/// <summary>
		/// Width and height are settable here, unlike Unity's read-only Screen sizes.
		/// </summary>
		public static int width { get; set; } = 800;
		public static int height { get; set; } = 600;
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene(string sceneName) => Application.LoadLevel(sceneName);
	}
}
