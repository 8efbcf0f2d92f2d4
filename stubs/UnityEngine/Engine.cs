// Stand-in for the engine: the host side that the start program drives. It keeps the open scene's
// objects, runs frames in game time (messages by name, coroutines, invokes) and loads scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float at;
			internal float rate;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Action> nextFrame = new List<Action>();
		internal static int frame;
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		public static IReadOnlyList<GameObject> Objects => objects;
		public static bool quit;

		static bool Runs(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

		// One frame: a scene load the host asked for, Start for the new behaviours, FixedUpdate,
		// Update, due coroutines and invokes, then a scene load that the frame asked for.
		public static void Step()
		{
			SceneManagement.SceneManager.LoadPending();
			frame++;
			Time.time = frame * Time.deltaTime;
			Input.NextFrame();
			var answers = nextFrame.ToList();
			nextFrame.Clear();
			answers.ForEach(a => a());
			foreach (var b in behaviours.ToList())
				if (Runs(b) && !b.started)
				{
					b.started = true;
					if (Send(b, "Start") is IEnumerator routine)
						b.StartCoroutine(routine);
				}
			foreach (var b in behaviours.ToList())
				if (Runs(b) && b.started)
					Send(b, "FixedUpdate");
			foreach (var b in behaviours.ToList())
				if (Runs(b) && b.started)
					Send(b, "Update");
			foreach (var c in coroutines.ToList())
			{
				if (!c.owner || !c.owner.gameObject.activeInHierarchy)
					coroutines.Remove(c);
				else if ((c.resumeFrame > 0 ? frame >= c.resumeFrame : Time.time >= c.resumeAt - 0.0001f) && !c.Advance())
					coroutines.Remove(c);
			}
			foreach (var i in invokes.ToList())
			{
				if (!i.owner)
					invokes.Remove(i);
				else if (Time.time >= i.at - 0.0001f && invokes.Contains(i))
				{
					if (i.rate > 0)
						i.at += i.rate;
					else
						invokes.Remove(i);
					Send(i.owner, i.method);
				}
			}
			SceneManagement.SceneManager.LoadPending();
		}

		public static void Run(float seconds)
		{
			for (int frames = (int)Math.Round(seconds / Time.deltaTime); frames > 0; frames--)
				Step();
		}

		// Calls a message by name on one behaviour, public or private; null when it has none.
		internal static object Send(MonoBehaviour target, string method, params object[] args)
		{
			var key = (target.GetType(), method, args.Length);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
					.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
			try
			{
				return m?.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
				return null;
			}
		}

		internal static void Broadcast(string method, params object[] args)
		{
			foreach (var b in behaviours.ToList())
				if (Runs(b))
					Send(b, method, args);
		}

		internal static void Report(Exception e) => Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);

		internal static void Clear()
		{
			objects.ForEach(o => o.destroyed = true);
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
		}

		// A fresh run: no scene, no stored preferences, no hosts or connections.
		public static void Reset()
		{
			Clear();
			SceneManagement.SceneManager.current = "";
			SceneManagement.SceneManager.pending = null;
			nextFrame.Clear();
			frame = 0;
			quit = false;
			PlayerPrefs.values.Clear();
			MasterServer.hosts.Clear();
			Network.Disconnect();
		}
	}

	public static class Time
	{
		/// <summary>
		/// deltaTime is fixed at 0.02 s and settable here, unlike Unity, where it is read-only and
		/// varies by frame; each Step also sends FixedUpdate exactly once, where Unity may send it
		/// several times or not at all.
		/// </summary>
		public static float deltaTime = 0.02f;
		/// <summary>
		/// Nothing here reads timeScale, so Time.time and WaitForSeconds ignore it, unlike Unity,
		/// where scaled time stops at 0.
		/// </summary>
		public static float timeScale = 1f;
		internal static float time;
	}

	/// <summary>
	/// Only six keys exist here, numbered from 0, unlike Unity's values; e.g. Unity's A is 97.
	/// </summary>
	public enum KeyCode { A, E, L, Q, S, Escape }

	public static class Input
	{
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static void Press(KeyCode key) => pressed.Add(key);

		internal static void NextFrame()
		{
			down.Clear();
			down.UnionWith(pressed);
			pressed.Clear();
		}

		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Preferences are kept in memory only and cleared by Engine.Reset; Unity keeps them in
		/// persistent storage.
		/// </summary>
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
		public static void SetString(string key, string value) => values[key] = value;
		public static bool HasKey(string key) => values.ContainsKey(key);
	}

	public static class Application
	{
		public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
		public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
		public static string loadedLevelName => SceneManagement.SceneManager.current;
		/// <summary>
		/// Quit only sets a flag that Program.Main checks; Unity's Quit ends the player.
		/// </summary>
		public static void Quit() => Engine.quit = true;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + random.Next(0, 1000001) / 1000000f * (max - min);
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public int order;

		public HeaderAttribute(string header) { }
	}

	public class HideInInspector : Attribute { }

	public class RPC : Attribute { }

	public class AnimationState
	{
		public float speed = 1f;
		public float length;
	}

	public class Animation : Component
	{
		readonly Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();

		public void AddClip(string name, float length) => clips[name] = new AnimationState { length = length };

		public AnimationState this[string name] => clips.TryGetValue(name, out var state) ? state : null;

		/// <summary>
		/// Play and CrossFade do nothing here, unlike Unity, which plays the named clip.
		/// </summary>
		public void Play(string name) { }

		public void CrossFade(string name) { }
	}
}
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static string pending;
		internal static string current = "";

		// The build order: a scene's number is its place in this list.
		public static void Add(string name, Action build) => scenes.Add((name, build));

		public static void LoadScene(int index) => pending = index < scenes.Count ? scenes[index].name : "#" + index;
		public static void LoadScene(string name) => pending = name;

		internal static void LoadPending()
		{
			if (pending == null)
				return;
			var name = pending;
			pending = null;
			var scene = scenes.Find(s => s.name == name);
			if (scene.build == null)
			{
				Console.Error.WriteLine("unknown scene " + name);
				return;
			}
			Engine.Clear();
			current = name;
			scene.build();
		}
	}
}
namespace UnityEngine.EventSystems
{
	// The scripts name this namespace and use nothing of it.
	public class EventSystem { }
}
