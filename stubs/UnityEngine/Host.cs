// Stand-in for the Unity player loop: the host that holds the scene, steps frames and delivers messages.
// Not part of Unity's API: the start and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>One frame: a fixed 1/30 s, times Time.timeScale.</summary>
		public const float FrameTime = 1f / 30f;

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly List<Routine> coroutines = new List<Routine>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static bool loading;
		internal static string pendingLevel;
		internal static int frameCount;
		internal static double clock;

		/// <summary>Every line the stand-ins printed, in order.</summary>
		public static readonly List<string> Output = new List<string>();
		/// <summary>Exceptions thrown by the scripts; each is printed, and the frame goes on, as in Unity.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static bool QuitRequested;
		public static string PrefsPath = Environment.GetEnvironmentVariable("UNITY_PREFS_FILE") ?? "PlayerPrefs.txt";
		public static NetworkReachability Reachability = Environment.GetEnvironmentVariable("UNITY_OFFLINE") == "1"
			? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int ScreenWidth = 800, ScreenHeight = 480;

		// Input state, set by the start or a test.
		public static float Axis;
		public static Vector3 Acceleration;
		public static bool MouseHeld;
		public static Vector3 MousePosition;
		internal static bool mouseUp;
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static readonly List<Touch> touches = new List<Touch>();

		public static void Key(KeyCode key) { keysDown.Add(key); }
		public static void MouseDown(float x, float y) { MouseHeld = true; MousePosition = new Vector3(x, y, 0); }
		public static void MouseUp() { MouseHeld = false; mouseUp = true; }

		/// <summary>One finger. Began and Moved turn Stationary after a frame; Ended and Canceled lift it.</summary>
		public static void Touch(float x, float y, TouchPhase phase)
		{
			var pos = new Vector2(x, y);
			Vector2 delta = touches.Count > 0 ? new Vector2(x - touches[0].position.x, y - touches[0].position.y) : Vector2.zero;
			touches.Clear();
			touches.Add(new Touch { phase = phase, position = pos, deltaPosition = delta });
		}

		public static void Print(string line)
		{
			Output.Add(line);
			Console.WriteLine(line);
		}

		/// <summary>Scenes by name, for Application.LoadLevel.</summary>
		public static void Register(string name, Action build) { scenes[name] = build; }

		/// <summary>Takes the object and its children out of the scene: a template for Instantiate.</summary>
		public static void Prefab(GameObject go)
		{
			foreach (var n in go.Subtree()) { n.prefab = true; scene.Remove(n); }
		}

		public static IEnumerable<GameObject> Objects { get { return scene; } }

		/// <summary>Clears the world, the time, the input and the log (for a new test).</summary>
		public static void Reset()
		{
			Clear();
			clock = 0; Time.time = 0; Time.timeScale = 1; Time.realtimeSinceStartup = 0;
			frameCount = 0; pendingLevel = null; QuitRequested = false;
			Axis = 0; Acceleration = Vector3.zero; MouseHeld = mouseUp = false; keysDown.Clear(); touches.Clear();
			Output.Clear(); Errors.Clear();
			Physics.ignored.Clear();
		}

		/// <summary>Every scene object goes, told OnDisable as in Unity.</summary>
		static void Clear()
		{
			foreach (var g in scene.ToList()) if (g.activeSelf) Sleep(g);
			foreach (var g in scene) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
			scene.Clear(); toDestroy.Clear(); coroutines.Clear(); invokes.Clear(); Physics.touching.Clear();
		}

		/// <summary>Every scene object goes; the registered scene is built, then woken.</summary>
		public static void Load(string name)
		{
			Clear();
			loading = true;
			try { scenes[name](); }
			finally { loading = false; }
			foreach (var g in scene.ToList()) if (g.activeSelf && g.inScene) Wake(g);
		}

		internal static bool Has(string level) { return scenes.ContainsKey(level); }

		public static void Run(float seconds) { Step((int)Math.Round(seconds / FrameTime)); }

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames && !QuitRequested; i++) Frame();
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList()
				.Where(b => !b.destroyed && b.go.activeSelf && b.enabled);
		}

		/// <summary>Start for the behaviours that have not started; a frame's input is handled after it, so the start calls it before a message.</summary>
		public static void StartNew()
		{
			foreach (var b in Live()) if (!b.started) { b.started = true; Call(b, "Start"); }
		}

		/// <summary>Time has reached the moment, give or take the rounding of summed 1/30 s steps.</summary>
		static bool Due(float at) { return Time.time + 1e-4f >= at; }

		static void Frame()
		{
			frameCount++;
			Time.deltaTime = FrameTime * Time.timeScale;
			clock += Time.deltaTime;
			Time.time = (float)clock;
			Time.realtimeSinceStartup += FrameTime;
			StartNew();
			Physics.Simulate();
			foreach (var b in Live()) if (b.started) Call(b, "Update");
			foreach (var p in invokes.ToList())
				if (invokes.Contains(p) && !p.owner.destroyed && Due(p.at) && frameCount > p.frame)
				{
					invokes.Remove(p);
					Call(p.owner, p.name);
				}
			foreach (var r in coroutines.ToList())
			{
				if (r.done || r.owner.destroyed || !r.owner.go.activeSelf) { r.done = true; continue; }
				if (r.frame >= frameCount) continue;
				var wait = r.routine.Current;
				var www = wait as WWW;
				if (www != null) www.Wait();
				if (!(wait is WaitForSeconds) || Due(r.until)) Advance(r);
			}
			coroutines.RemoveAll(r => r.done);
			foreach (var a in scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<Animation>()).ToList())
				if (a.enabled) a.Sample(Time.deltaTime);
			foreach (var b in Live()) if (b.started) Call(b, "LateUpdate");
			while (toDestroy.Count > 0)
			{
				var o = toDestroy[0];
				toDestroy.RemoveAt(0);
				DestroyNow(o);
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
			keysDown.Clear();
			mouseUp = false;
			touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < touches.Count; i++)
				touches[i] = new Touch { phase = TouchPhase.Stationary, position = touches[i].position, deltaPosition = Vector2.zero };
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			var g = o as GameObject;
			if (g == null)
			{
				var c = (Component)o;
				var b = c as Behaviour;
				if (b != null && b.enabledNotified) { b.enabledNotified = false; Call(b, "OnDisable"); }
				c.go.components.Remove(c);
				c.destroyed = true;
				return;
			}
			if (g.transform.parentT != null) g.transform.parentT.children.Remove(g.transform);
			foreach (var n in g.Subtree())
			{
				if (n.activeSelf) Sleep(n);
				n.destroyed = true;
				foreach (var c in n.components) c.destroyed = true;
				scene.Remove(n);
			}
		}

		/// <summary>Awake once, then OnEnable, for each behaviour of an object that became active.</summary>
		internal static void Wake(GameObject g)
		{
			foreach (var b in g.components.OfType<Behaviour>().ToList())
			{
				if (!g.activeSelf || g.destroyed) return;
				if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
				if (b.enabled && !b.enabledNotified && g.activeSelf) { b.enabledNotified = true; Call(b, "OnEnable"); }
			}
		}

		/// <summary>OnDisable for each behaviour; the object's coroutines stop.</summary>
		internal static void Sleep(GameObject g)
		{
			foreach (var b in g.components.OfType<Behaviour>().ToList())
				if (b.enabledNotified) { b.enabledNotified = false; Call(b, "OnDisable"); }
			foreach (var r in coroutines) if (r.owner.go == g) r.done = true;
		}

		internal static MethodInfo FindMethod(Type type, string name, int argc)
		{
			string key = type.FullName + "." + name + "/" + argc;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc);
			return methods[key] = m;
		}

		/// <summary>Calls a message by name, private methods included; an exception is printed and kept, and the game goes on.</summary>
		internal static bool Call(object target, string name, params object[] args)
		{
			var m = FindMethod(target.GetType(), name, args.Length);
			if (m == null) return false;
			try
			{
				var result = m.Invoke(target, args);
				var routine = result as IEnumerator;
				if (routine != null) StartCoroutine((MonoBehaviour)target, routine, null);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
			return true;
		}

		internal static void Report(Exception e)
		{
			Errors.Add(e);
			var frame = (e.StackTrace ?? "").Split('\n').FirstOrDefault();
			Print(e.GetType().Name + ": " + e.Message + " " + (frame ?? "").Trim());
		}

		/// <summary>To every component of the object; a line is logged when none has the method.</summary>
		internal static void Send(GameObject g, string name, bool requireReceiver, params object[] args)
		{
			bool found = false;
			foreach (var c in g.components.OfType<MonoBehaviour>().ToList()) found |= Call(c, name, args);
			if (!found && requireReceiver) Print("SendMessage " + name + " has no receiver!");
		}

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public string name;
			public float until;
			public int frame;
			public bool done;
		}

		internal class Pending
		{
			public MonoBehaviour owner;
			public string name;
			public float at;
			public int frame;
		}

		/// <summary>Runs to the first yield at once; resumes in later frames.</summary>
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.go.activeSelf)
			{
				Print("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var r = new Routine { owner = owner, routine = routine, name = name };
			coroutines.Add(r);
			Advance(r);
			return new Coroutine();
		}

		static void Advance(Routine r)
		{
			r.frame = frameCount;
			try
			{
				if (!r.routine.MoveNext()) { r.done = true; return; }
			}
			catch (Exception e) { Report(e); r.done = true; return; }
			var w = r.routine.Current as WaitForSeconds;
			if (w != null) r.until = Time.time + w.seconds;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
