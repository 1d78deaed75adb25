// Stand-in for the engine (UnityEngine): the frame loop, coroutines, time, input, screen and
// application. The Host class is not engine API: it is the host's part (tests and the example)
// that a real player would do, kept to the calls they need.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Object> pendingDestroys = new List<Object>();
		internal static bool loading;
		internal static string pendingLevel;
		internal static readonly Queue<char> typed = new Queue<char>();
		internal static Touch[] nextTouches = new Touch[0];
		internal static readonly HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();

		/// <summary>Frame length in seconds used by Step.</summary>
		public static float frameTime = 0.02f;

		/// <summary>Builds a scene: LoadLevel calls it with the level's name.</summary>
		public static Action<string> sceneLoader;

		/// <summary>What GUI.Label drew in the last frame.</summary>
		public static readonly List<string> labels = new List<string>();

		public static bool quitCalled;

		/// <summary>The last intent that the device was asked to start.</summary>
		public static AndroidJavaObject lastActivity;

		/// <summary>Clears the scene and all engine state, as a fresh start of the player.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToList()) g.destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			objects.Clear();
			components.Clear();
			pendingDestroys.Clear();
			Coroutines.running.Clear();
			pendingLevel = null;
			typed.Clear();
			nextTouches = new Touch[0];
			nextKeys.Clear();
			labels.Clear();
			quitCalled = false;
			lastActivity = null;
			sceneLoader = null;
			Time.time = 0f;
			Time.clock = 0;
			Time.deltaTime = 0f;
			Input.touches = new Touch[0];
			Input.keys.Clear();
			Screen.width = 1280;
			Screen.height = 800;
			Application.loadedLevelName = string.Empty;
		}

		/// <summary>Builds objects as a scene holds them: Awake and OnEnable run after build returns.</summary>
		public static void Load(Action build)
		{
			bool was = loading;
			loading = true;
			int first = components.Count;
			try { build(); }
			finally { loading = was; }
			if (was) return;
			foreach (Component c in components.Skip(first).ToList())
				if (!c.destroyed && c.owner.Live) Lifecycle.Wake(c);
		}

		/// <summary>An object kept out of the scene, to be copied by Instantiate.</summary>
		public static GameObject Prefab(string name)
		{
			return new GameObject(name) { prefab = true };
		}

		public static AudioClip Clip(float length) { return new AudioClip { length = length }; }

		public static void SetTouches(params Touch[] touches) { nextTouches = touches; }

		public static void PressKey(KeyCode key) { nextKeys.Add(key); }

		/// <summary>Text typed into the next GUI.TextArea; '\b' is backspace.</summary>
		public static void Type(string text) { foreach (char c in text) typed.Enqueue(c); }

		public static void Run(float seconds)
		{
			for (float t = 0f; t < seconds - 1e-4f; t += frameTime) Step();
		}

		/// <summary>One frame: Start, FixedUpdate, Update, coroutines, OnGUI, end of frame, destroys, level load.</summary>
		public static void Step()
		{
			Time.deltaTime = frameTime;
			Time.clock += frameTime;
			Time.time = (float)Time.clock;
			Time.frame++;
			Input.touches = nextTouches;
			nextTouches = new Touch[0];
			Input.keys.Clear();
			Input.keys.UnionWith(nextKeys);
			nextKeys.Clear();

			foreach (Behaviour b in Behaviours())
				if (!b.started && b.Running)
				{
					b.started = true;
					Lifecycle.Call(b, "Start");
				}
			// Here a body only moves by its velocity, once per frame. Unity also applies gravity
			// to a body that uses it and resolves collisions, so this stub raises no contacts.
			foreach (Rigidbody body in components.OfType<Rigidbody>().ToList())
				if (!body.destroyed && body.owner.Live && !body.isKinematic)
					body.transform.position += body.velocity * Time.deltaTime;
			// FixedUpdate runs once per Step here, with the frame's deltaTime. Unity runs it on a
			// fixed timestep, which can be zero or several times in one frame.
			Each("FixedUpdate");
			Each("Update");
			Coroutines.Resume(false);
			labels.Clear();
			// OnGUI is called once per frame here, while Unity calls it once per GUI event, so
			// several times per frame.
			Each("OnGUI");
			Coroutines.Resume(true);

			while (pendingDestroys.Count > 0)
			{
				Object o = pendingDestroys[0];
				pendingDestroys.RemoveAt(0);
				DestroyNow(o);
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				foreach (GameObject g in objects.Where(g => g.InScene).ToList()) DestroyNow(g);
				Application.loadedLevelName = level;
				if (sceneLoader != null) Load(() => sceneLoader(level));
			}
		}

		static List<Behaviour> Behaviours() { return components.OfType<Behaviour>().ToList(); }

		static void Each(string method)
		{
			foreach (Behaviour b in Behaviours())
				if (b.started && b.Running) Lifecycle.Call(b, method);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				foreach (GameObject part in g.Hierarchy().Reverse().ToList())
				{
					if (part.Live) Lifecycle.Deactivated(part);
					foreach (Component c in part.components) c.destroyed = true;
					part.destroyed = true;
					objects.Remove(part);
					components.RemoveAll(c => c.owner == part);
				}
				if (g.transform.parent is object) g.transform.parent.children.Remove(g.transform);
			}
			else if (o is Component c && !(c is Transform))
			{
				if (c is Behaviour b) Lifecycle.Disable(b);
				Coroutines.running.RemoveAll(r => r.owner == c);
				c.destroyed = true;
				c.owner.components.Remove(c);
				components.Remove(c);
			}
		}
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame : YieldInstruction { }

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal float resumeAt;
		internal int frame;
		internal bool endOfFrame, done;
	}

	internal static class Coroutines
	{
		internal static readonly List<Coroutine> running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			// An inactive or destroyed owner gets a coroutine that never runs, with no message.
			// Unity reports an error when a coroutine is started on an inactive object.
			if (!owner.owner.Live || owner.destroyed) return c;
			running.Add(c);
			Advance(c);
			return c;
		}

		/// <summary>Runs to the next yield and records what it waits for.</summary>
		static void Advance(Coroutine c)
		{
			if (!c.routine.MoveNext())
			{
				c.done = true;
				running.Remove(c);
				return;
			}
			object wait = c.routine.Current;
			c.endOfFrame = wait is WaitForEndOfFrame;
			c.resumeAt = wait is WaitForSeconds w ? Time.time + w.seconds : Time.time;
			c.frame = Time.frame;
		}

		internal static void Resume(bool endOfFrame)
		{
			foreach (Coroutine c in running.ToList())
			{
				if (!running.Contains(c) || c.endOfFrame != endOfFrame) continue;
				if (!endOfFrame && (c.frame == Time.frame || Time.time < c.resumeAt - 1e-4f)) continue;
				if (c.routine.Current is Coroutine inner && !inner.done) continue;
				Advance(c);
			}
		}

		internal static void Stop(MonoBehaviour owner, string methodName)
		{
			running.RemoveAll(c => c.owner == owner && c.methodName == methodName);
		}

		internal static void StopAll(GameObject g)
		{
			running.RemoveAll(c => c.owner.owner == g);
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		internal static int frame;
		internal static double clock;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		/// <summary>
		/// These are settable fields, 1280 by 800 unless changed, while in Unity they are read-only
		/// and give the real screen size.
		/// </summary>
		public static int width = 1280;
		public static int height = 800;
		public static int sleepTimeout;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = string.Empty;
		/// <summary>
		/// This is always false here, while Unity gives true inside the Editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static string persistentDataPath = System.IO.Path.GetTempPath();

		public static void LoadLevel(string name) { Host.pendingLevel = name; }
		/// <summary>
		/// This only records the call, while Unity quits the player.
		/// </summary>
		public static void Quit() { Host.quitCalled = true; }
	}
}
